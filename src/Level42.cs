/*
 * Asks for the buttons to be tapped in one set order. Each tap stores its turn number in sel for
 * that button and moves the matching numbers marker onto it. Submit hides every marker, then
 * either wins, or shows the wrong marker, restores the question text and clears every choice for a
 * new try.
 */
using DG.Tweening;
using DG.Tweening.Core;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Level42 : MonoBehaviour
{
    private void Start()
    {
        sel = new int[buttons.Length];

        
        for (int i = 0; i < buttons.Length; i++)
        {
            var curInd = i;
            // -1 marks a button that has not been chosen yet.
            sel[i] = -1;
            
            buttons[i].onClick.AddListener(() =>
            {
                Strings.SetText(question, Strings.cur["custom1_" + GameManager.instance.currentLevelLocal.ToString()]);
                
                // Taps are ignored once every button has a number, and on any button that already
                // has one.
                if (lastNum >= buttons.Length)
                {
                    return;
                }

                if (sel[curInd] != -1)
                {
                    return;
                }

                sel[curInd] = lastNum;

                numbers[lastNum].gameObject.SetActive(true);
                numbers[lastNum].transform.position = buttons[curInd].transform.position;
                
                lastNum++;
            });
        }

        submit.onClick.AddListener(() =>
        {
            for (int i = 0; i < numbers.Length; i++)
            {
                numbers[i].gameObject.SetActive(false);
            }

            // sel holds each button's turn, so the answer taps button 4 first, then 0, 1, 5, 3, 2
            // and 6. This needs at least seven buttons.
            if (sel[0] == 1 && sel[1] == 2 && sel[2] == 5 && sel[3] == 4 && sel[4] == 0 && sel[5] == 3 && sel[6] == 6)
            {
                submit.interactable = false;
                var x = Instantiate(GameManager.instance.correctPrefab, transform.position, Quaternion.identity,
                    transform);
                x.WinOnDestroyed();
            }
            else
            {
                Strings.SetText(question, Strings.cur["question_" + GameManager.instance.currentLevelLocal.ToString()]);
                
                Instantiate(GameManager.instance.wrongPrefab, transform.position, Quaternion.identity,
                    transform);
                for (int i = 0; i < buttons.Length; i++)
                {
                    sel[i] = -1;
                }

                lastNum = 0;
            }
            
        });
    }

    public Transform[] numbers;

    public Button[] buttons;
    public Button submit;

    public TextMeshProUGUI question;
    private int[] sel;

    private int lastNum = 0;
}
