/*
 * Needs btn1 and btn2 held at the same time. presses counts the buttons currently down, rising on
 * each press and falling on each release. Reaching two wins at once, while a lone press shows a
 * wrong marker after 0.25 seconds unless the second press arrives within that window. btn3 is
 * optional and shows a wrong marker on every press.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level38 : MonoBehaviour
{
    private void Start()
    {
        btn1.onPress.AddListener(() => press(btn1.transform));
        btn2.onPress.AddListener(() => press(btn2.transform));

        btn1.onRelease.AddListener(release);
        btn2.onRelease.AddListener(release);

        btn3?.onPress.AddListener(() =>
        {
            Instantiate(GameManager.instance.wrongPrefab, btn3.transform.position, Quaternion.identity,
                transform);
        });
    }

    private void press(Transform sender)
    {
        if (gameOver)
        {
            return;
        }
        
        presses++;
        
        if (presses == 2)
        {
            gameOver = true;

            var x = Instantiate(GameManager.instance.correctPrefab, btn1.transform.position, Quaternion.identity,
                transform);
            x.WinOnDestroyed();
            Instantiate(GameManager.instance.correctPrefab, btn2.transform.position, Quaternion.identity, transform);
        }
        else
        {
            // The delay lets a near-simultaneous second press win without a wrong marker flashing
            // first.
            this.WaitAndDo(0.25f, () =>
            {
                if (!gameOver)
                {
                    Instantiate(GameManager.instance.wrongPrefab, sender.position, Quaternion.identity, transform);
                }
            });
        }
    }

    private void release()
    {
        presses--;
    }

    private int presses = 0;

    private bool gameOver = false;

    public ButtonExtended btn1, btn2, btn3;
}
