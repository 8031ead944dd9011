/*
 * Runs a numeric-answer level: numpad buttons append digits to a text field, Clear empties it, and
 * OK checks it. The answer "40" disables OK and spawns the correct prefab, while anything else
 * shows a wrong icon for one second.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Level1 : MonoBehaviour
{
    public GameObject wrongIconPrefab;

    public GameObject correctIconPrefab;

    public TextMeshProUGUI inputField;

    public Button[] numpadButtons;
    public Button clearButton;
    public Button okButton;

    // Start is called before the first frame update
    void Start()
    {
        // Unlike the numpad, Clear plays no click sound.
        clearButton.onClick.AddListener(() => inputField.text = string.Empty);

        okButton.onClick.AddListener(() =>
        {
            if (inputField.text == "40")
            {
                okButton.interactable = false;
                
                Instantiate(GameManager.instance.correctPrefab, transform, false).WinOnDestroyed().transform.position = inputField.transform.position;
            }
            else
            {
                var wrongIcon = Instantiate(wrongIconPrefab, transform, false);
                wrongIcon.transform.position = inputField.transform.position;

                this.WaitAndDo(1f, () => { Destroy(wrongIcon); });
            }
        });

        // A button's array index is the digit it types, so pressing elements 4 then 0 gives "40".
        for (int i = 0; i < numpadButtons.Length; i++)
        {
            // Copying i gives each listener its own digit instead of the loop's final value.
            var myNumber = i;

            numpadButtons[i].onClick.AddListener(() =>
            {
AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
                // Input stops growing at five characters.
                if (inputField.text.Length < 5)
                    inputField.text += myNumber;
            });
        }
    }
}
