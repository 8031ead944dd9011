/*
 * Runs a keypad quiz. Each numpad button appends its own array index as a digit, up to five
 * characters. Clear empties the text. OK compares the text with "15": a match disables OK and
 * spawns the correct icon that wins, and anything else spawns the wrong icon and keeps the typed
 * text.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Level9 : MonoBehaviour
{
    public AutoDestroySelf wrongIconPrefab, correctIconPrefab;
    public TextMeshProUGUI inputField;
    public Button[] numpadButtons;
    public Button clearButton, okButton;
    
    // Start is called before the first frame update
    void Start()
    {
        clearButton.onClick.AddListener(() =>
        {
            AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
            inputField.text = string.Empty;
        });

        okButton.onClick.AddListener(() =>
        {
            // Exact string match, so "015" or an empty field count as wrong.
            if (inputField.text == "15")
            {
                okButton.interactable = false;
                Instantiate(correctIconPrefab, inputField.transform.position, Quaternion.identity, transform).WinOnDestroyed();
            }else
            {
                Instantiate(wrongIconPrefab, inputField.transform.position, Quaternion.identity, transform);
            }
        });

        for (int i = 0; i < numpadButtons.Length; i++)
        {
            // A per-iteration copy; capturing i directly would give every button the final loop
            // value.
            int myNumber = i;
            numpadButtons[i].onClick.AddListener(() =>
            {
                AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
                // Input is capped at five characters; extra presses still play the click sound.
                if (inputField.text.Length < 5)
                {
                    inputField.text += myNumber.ToString();
                }
            });
        }
    }
}
