/*
 * Numbers buttons in the order they are clicked and checks that order on submit. Each click on an
 * unnumbered button gives it the next number and moves that number's marker onto it. Submit hides
 * the markers, then takes one of two paths. If the order is right, it disables itself and spawns
 * the correct prefab, which wins when destroyed. Otherwise it shows the wrong prefab, restores the
 * question text and clears every choice.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;

public class Level345 : MonoBehaviour
{
    public TextMeshProUGUI question;
    public Transform[] numbers;
    public Button[] buttons;
    public Button submit;
    int[] sel;
    int lastNum;
    void Start()
    {
        // Each entry holds the click position of that button, with -1 meaning not yet chosen.
        sel = new int[buttons.Length];
        for (int i = 0; i < buttons.Length; i++)
        {
            var curInd = i;
            sel[i] = -1;
            buttons[i].onClick.AddListener(()=> 
            {
                Strings.SetText(question, Strings.cur["custom1_"+GameManager.instance.currentLevelLocal]);
                // A button that already has a number keeps it, and numbering stops after
                // buttons.Length clicks.
                if(lastNum < buttons.Length && sel[curInd] == -1)
                {
                    sel[curInd] = lastNum;
                    numbers[lastNum].gameObject.SetActive(true);
                    numbers[lastNum].transform.position = buttons[curInd].transform.position;
                    lastNum++;
                }
            });
        }
        submit.onClick.AddListener(()=> 
        {
            for (int i = 0; i < numbers.Length; i++)
            {
                numbers[i].gameObject.SetActive(false);
            }
            // Because sel holds click positions, the accepted order is button 2 first, then 3, 0,
            // 4, 5, and button 1 last.
            if(sel[0] == 2 && sel[1] == 5 && sel[2] == 0 && sel[3] == 1 && sel[4] == 3 && sel[5] == 4)
            {
                submit.interactable = false;
                Instantiate(GameManager.instance.correctPrefab, transform.position, Quaternion.identity, transform).WinOnDestroyed();
            }
            else{
                Strings.SetText(question, Strings.cur["question_"+GameManager.instance.currentLevelLocal]);
                Instantiate(GameManager.instance.wrongPrefab, transform.position, Quaternion.identity, transform);
                for (int i = 0; i < buttons.Length; i++)
                {
                    sel[i] = -1;
                }
                lastNum = 0;
            }
        });
    }
}
