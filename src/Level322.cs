/*
 * Runs a three-stage quiz in which stages[0], stages[1] and stages[2] are shown one at a time. A
 * correct press advances from the active stage to the next, and a correct press on the last stage
 * wins. Any wrong press spawns the wrong marker; once that marker is destroyed, all buttons
 * re-enable and the quiz returns to stage 0. Every press first disables all buttons, so presses
 * cannot overlap while feedback runs.
 */
using UnityEngine;

public class Level322 : MonoBehaviour
{
    public ButtonExtended[] wrongs;
    public ButtonExtended[] corrects;
    public GameObject[] stages;

    private void Start()
    {
        foreach (var i in wrongs)
        {
            i.onPress.AddListener(() =>
            {
                foreach (var w in wrongs)
                {
                    // Locking every button blocks further presses while the wrong marker is on
                    // screen.
                    w.interactable = false;

                }
                foreach (var c in corrects)
                {
                    c.interactable = false;

                }
                var c2 = Instantiate(GameManager.instance.wrongPrefab, transform);
                // Buttons come back and the stages reset only when the marker object is destroyed,
                // not at the moment of the press.
                c2.OnDestroyed(() =>
                {
                    foreach (var w in wrongs)
                    {
                        w.interactable = true;

                    }
                    foreach (var c in corrects)
                    {
                        c.interactable = true;

                    }
                    stages[0].SetActive(true);
                    stages[1].SetActive(false);
                    stages[2].SetActive(false);
                });
            });
        }
        foreach (var i in corrects)
        {
            i.onPress.AddListener(() =>
            {
                foreach (var w in wrongs)
                {
                    w.interactable = false;

                }
                foreach (var c in corrects)
                {
                    c.interactable = false;

                }
               
                // The first active stage found decides the outcome. On the last stage the buttons
                // are never re-enabled, so nothing follows the win.
                if (stages[0].activeSelf)
                {
                    stages[0].ReplaceWith(stages[1]);
                    foreach (var w in wrongs)
                    {
                        w.interactable = true;

                    }
                    foreach (var c in corrects)
                    {
                        c.interactable = true;

                    }
                }
                else if (stages[1].activeSelf)
                {
                    stages[1].ReplaceWith(stages[2]);
                    foreach (var w in wrongs)
                    {
                        w.interactable = true;

                    }
                    foreach (var c in corrects)
                    {
                        c.interactable = true;

                    }
                }
                else if (stages[2].activeSelf)
                {
                    GameManager.WinGame(transform, 0);
                }
            });
        }
    }
}
