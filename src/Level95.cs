/*
 * Counter puzzle: each colour button raises its own count and shows it, and the reset button
 * zeroes all three counts. After every colour press, IsWin compares the counts with a fixed
 * target. On a match, every button is locked and the correct prefab is spawned, and its
 * destruction ends the level as a win.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Level95 : MonoBehaviour {
    public Button green;
    public Button blue;
    public Button red;
    public Button reset;
    public TextMeshProUGUI greenText;
    public TextMeshProUGUI blueText;
    public TextMeshProUGUI redText;

    int greenCount;
    int blueCount;
    int redCount;

    private void Start() {
        green.onClick.AddListener(() => {
            AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
            greenCount++;
            greenText.text = greenCount.ToString();
            IsWin();
        });
        
        blue.onClick.AddListener(() => {
            AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
            // Blue skips from 5 straight to 8, so reaching the target of 12 from zero takes 10
            // presses: five presses to reach 5, one to reach 8, and four more to reach 12.
            if (blueCount == 5) {
                blueCount = 8;
            } else {
                blueCount++;
            }
            
            blueText.text = blueCount.ToString();
            IsWin();
        });
        
        red.onClick.AddListener(() => {
            AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
            redCount++;
            redText.text = redCount.ToString();
            IsWin();
        });
        
        // Reset does not call IsWin, because all-zero counts can never match the target.
        reset.onClick.AddListener(() => {
            AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
            greenCount = 0;
            greenText.text = greenCount.ToString();
            blueCount = 0;
            blueText.text = blueCount.ToString();
            redCount = 0;
            redText.text = redCount.ToString();
        });
    }

    private void IsWin() {
        if (greenCount == 3 && blueCount == 12 && redCount == 5) {
            green.interactable = blue.interactable = red.interactable = reset.interactable = false;
            Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
        }
    }
}
