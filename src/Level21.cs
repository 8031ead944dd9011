/*
 * A numeric keypad where each digit button appends its array index to the text, Clear empties the
 * text, and OK compares it with the answer for the current language. A match disables OK and
 * spawns the correct icon, whose destruction triggers the win. A mismatch spawns the wrong icon
 * and leaves the input for editing.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Level21 : MonoBehaviour
{
    public Language_String_Dict correctAnswer;
    public int maxLength = 5;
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
            inputField.text = String.Empty;
        } );
            
        okButton.onClick.AddListener(() =>
        {
            AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
            // Exact text comparison, so an extra digit or a leading zero fails.
            if (inputField.text == correctAnswer[Strings.curLang])
            {
                okButton.interactable = false;
                    
                Instantiate(correctIconPrefab, inputField.transform.position, Quaternion.identity, transform)
                    .WinOnDestroyed();
            }
            else
            {
                Instantiate(wrongIconPrefab, inputField.transform.position, Quaternion.identity, transform);
            }
        });
            
        for (int i = 0; i < numpadButtons.Length; i++)
        {
            // The button's index is the digit typed, so the fourth button in the array appends
            // "3".
            var myNumber = i;
            numpadButtons[i].onClick.AddListener(() =>
            {
                AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
                // Further presses are ignored at the limit; with the default of 5, a sixth digit
                // does nothing.
                if(inputField.text.Length<maxLength)
                    inputField.text += myNumber;
            });
        }
    }
}
