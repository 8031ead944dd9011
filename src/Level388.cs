/*
 * Six buttons must be pressed in the sequence given by order. A correct press lights its button
 * and disables it. A wrong press shows the wrong marker, resets the progress, and unlights and
 * re-enables every button. The level is won on the sixth correct press.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level388 : LevelBase
{
    public Sprite on;
    public Sprite off;
    public List<int> order = new List<int>() { 0, 5, 4, 1, 2, 3 };
    public Button[] buttons;
    public int count;

    void Start()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            var curInd = i;
            var button = buttons[i];
            
            button.onClick.AddListener(() =>
            {
                AudioManager.instance.buttonClickSound.Play();

                // count is the position in the sequence. With order {0,5,4,1,2,3}, button 0 must
                // be pressed first and button 5 second. Any other button at that point restarts
                // the sequence.
                if (order[count] != curInd)
                {
                    Instantiate(GameManager.instance.wrongPrefab, transform);
                    count = 0;
                    foreach (var b in buttons)
                    {
                        b.image.sprite = off;
                        b.interactable = true;
                    }
                    return;
                }

                count++;
                button.image.sprite = on;
                // Disabling a pressed button stops a repeat press from advancing count twice.
                button.interactable = false;
                
                if (count == 6)
                {
                    Win();
                }
            });
        }
    }
}
