/*
 * Runs a keypad puzzle in which digit buttons append to the input text and a draggable minus
 * prefixes it when snapped. Clear empties the text and returns the minus. OK wins only when the
 * text is exactly -999, and any other text spawns the wrong prefab.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Level76 : MonoBehaviour
{
    public AudioClip snapSound;
    public TextMeshProUGUI inputField;
    public Button[] numpadButtons;
    public Button clearButton, okButton;
    public TriggerEmitter minus;
    public int maxLength = 3;

    bool over;
    Vector2 minusStartPos = Vector2.zero;
    public bool isSnapped;

    private void Start()
    {
        // Saved so clear can put the minus back at its start.
        minusStartPos = minus.transform.position;

        // Hiding the emitter right after the first stay call stops repeated prefixes until clear
        // shows it again.
        minus.OnTriggerStay2d.AddListener((coll) => {
            ExtensionMethods.Play(snapSound);
            inputField.text = "-" + inputField.text;
            minus.gameObject.SetActive(false);
            isSnapped = true;
        });
        clearButton.onClick.AddListener(() => {
            AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
            inputField.text = string.Empty;
            if (!minus.gameObject.activeSelf)
            {
                minus.gameObject.SetActive(true);
                minus.transform.position = minusStartPos;
                minus.GetComponent<DraggableItemV2>().OnPointerUp(null);
                isSnapped = false;
            }
        });
        okButton.onClick.AddListener(() => {
            if (over)
                return;
            AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
            if (inputField.text == "-999")
            {
                over = true;
                var correct = Instantiate(GameManager.instance.correctPrefab, inputField.transform.position, Quaternion.identity, transform);
                correct.WinOnDestroyed();
            }
            else
            {
                Instantiate(GameManager.instance.wrongPrefab, inputField.transform.position, Quaternion.identity, transform);
            }
        });

        for (int i = 0; i < numpadButtons.Length; i++)
        {
            // Captured per iteration, so button i appends the digit i.
            int myNumber = i;
            numpadButtons[i].onClick.AddListener(() => {
                AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
                if (isSnapped)
                {
                    // The snapped minus uses one character, so with maxLength 3 a negative entry
                    // still allows three digits, as in -999.
                    if (inputField.text.Length >= maxLength + 1)
                        return;
                }
                else if (inputField.text.Length >= maxLength)
                    return;

                inputField.text += myNumber;
            });
        }
    }
}
