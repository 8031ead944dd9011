/*
 * Runs a configurable numeric-answer level: numpad buttons append digits up to maxLength, Clear
 * empties the field, and OK compares the text with correctAnswer. Every button press plays a click
 * sound. A match disables OK and spawns the correct icon with WinOnDestroyed, and a mismatch
 * spawns the wrong icon, which this class never destroys itself.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Level101 : MonoBehaviour
{
    public AutoDestroySelf wrongIconPrefab;

    public AutoDestroySelf correctIconPrefab;

    public TextMeshProUGUI inputField;

    public Button[] numpadButtons;
    public Button clearButton;
    public Button okButton;

    public int maxLength = 5;

    public string correctAnswer_en = "6";

    /// <summary>
    /// Always returns correctAnswer_en, so the expected text is set in the inspector.
    /// </summary>
    string correctAnswer
    {
        get { return correctAnswer_en; }
    }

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
AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
            if (inputField.text == correctAnswer)
            {
                okButton.interactable = false;

// Both icons spawn at the input field's position, parented to this transform.
Instantiate(correctIconPrefab, inputField.transform.position, Quaternion.identity, transform).WinOnDestroyed();
            }
            else
            {
Instantiate(wrongIconPrefab, inputField.transform.position, Quaternion.identity, transform);
            }
        });

        for (int i = 0; i < numpadButtons.Length; i++)
        {
            // Each listener keeps its own copy of the index, which is the digit it types.
            var myNumber = i;

            numpadButtons[i].onClick.AddListener(() =>
            {
AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
                if (inputField.text.Length < maxLength)
                    inputField.text += myNumber;
            });
        }
    }
}
