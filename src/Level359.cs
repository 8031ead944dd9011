/*
 * Builds a digit string from numpad presses, where each button's digit is its array index. Once
 * the string reaches maxLength characters it is checked: a match wins, and anything else shows the
 * wrong icon and clears the field.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class Level359 : MonoBehaviour
{
    public AudioClip whisperAudio;
    public AutoDestroySelf wrongIconPrefab;
    public AutoDestroySelf correctIconPrefab;
    public int maxLength = 5;
    public string correctAnswer = "6";
    public TextMeshProUGUI inputField;
    public Button[] numpadButtons;
    void Start()
    {
        whisperAudio.Play();
        for (int i = 0; i < numpadButtons.Length; i++)
        {
           // Copying i gives each lambda its own digit; a C# for-loop variable captured directly
           // would be shared by all of them.
           int myNumber = i;
           numpadButtons[i].onClick.AddListener(()=>{
                    AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
                if (inputField.text.Length < maxLength)
                {
                    inputField.text += myNumber.ToString();

                    // With maxLength 5, pressing buttons 1,2,3,4,5 gives "12345" and triggers the
                    // check; after a match the field stays full, so later presses add nothing.
                    if (inputField.text.Length == maxLength)
                    {
                        if (inputField.text == correctAnswer)
                        {
                            Instantiate(correctIconPrefab, inputField.transform.position, Quaternion.identity, transform).WinOnDestroyed();
                        }
                        else
                        {
                            Instantiate(wrongIconPrefab, inputField.transform.position, Quaternion.identity, transform);
                            inputField.text = string.Empty;
                        }
                    }
                }
            });
        }
	}
}
