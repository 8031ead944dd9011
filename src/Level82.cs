/*
 * Runs an ordering puzzle. Each tap on an empty button shows the next number object,
 * numbers[lastNum], on that button. When every button holds a number, sel is checked against the
 * reverse order. A match wins; otherwise the wrong prefab appears and every number is hidden and
 * cleared so the player can start over.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level82 : MonoBehaviour
{
    public Transform[] numbers;
    public Button[] buttons;
    /// <summary>
    /// sel[i] is the index of the number placed on button i, or -1 while that button is empty.
    /// </summary>
    int[] sel;
    int lastNum;
    // Start is called before the first frame update
    void Start()
    {
        sel = new int[buttons.Length];
        for (int i = 0; i < buttons.Length; i++)
        {
            // A per-iteration copy, so each listener keeps its own button index instead of the
            // shared loop variable.
            int curInd = i;
            sel[i] = -1;
            buttons[i].onClick.AddListener(() =>
            {
                // Ignores taps on filled buttons and any tap after all numbers are placed.
                if (lastNum >= buttons.Length || sel[curInd] != -1) return;
                
                sel[curInd] = lastNum;
                numbers[lastNum].gameObject.SetActive(true);
                numbers[lastNum].transform.position = buttons[curInd].transform.position;
                lastNum++;
                if (lastNum == buttons.Length)
                {
                    // Winning means tapping the buttons from last to first, for example taps on 5,
                    // 4, 3, 2, 1, 0 give sel[0]=5 through sel[5]=0. The check reads six entries,
                    // so at least six buttons are needed, and numbers needs at least as many
                    // entries as buttons.
                    if (sel[0] == 5 && sel[1] == 4 && sel[2] == 3 && sel[3] == 2 && sel[4] == 1 && sel[5] == 0)
                    {
                        Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
                    }
                    else
                    {
                        Instantiate(GameManager.instance.wrongPrefab, transform);
                        for (int j = 0; j < numbers.Length; j++)
                        {
                            numbers[j].gameObject.SetActive(false);
                        }
                        for (int j = 0; j < buttons.Length; j++)
                        {
                            sel[j] = -1;
                        }
                        lastNum = 0;
                    }
                    
                }
            });
        }
    }
}
