/*
 * Each frame, every item's drag constraint is applied. The level is won once the first three items
 * stay horizontally within threshold of their target x for two continuous seconds, and leaving the
 * window resets the timer.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Level320 : MonoBehaviour
{
    public float[] poses;
    public RectTransform[] items;
    public float threshold=20;
    public float timer;
    bool over;

    // Update is called once per frame
    void Update()
    {
        foreach (var item in items)
        {
            // Constraints keep running even after the win, before the over check.
            item.GetComponent<DraggableItemV2>().ConstraintUpdate();
        }
        if (over)
        {
            return;
        }
        if (IsWin())
        {
            timer += Time.deltaTime;
            if (timer >= 2)
            {
                over = true;
                GameManager.WinGame(transform, 0);
            }
        }
        else
        {
            timer = 0;
        }


    }

    bool IsWin()
    {
        // Only indices 0 to 2 are checked. For example, with poses[0]=300 and threshold 20, item 0
        // passes for x from 280 to 320.
        return items[0].anchoredPosition.x >= poses[0] - threshold && items[0].anchoredPosition.x <= poses[0] + threshold && items[1].anchoredPosition.x >= poses[1] - threshold && items[1].anchoredPosition.x <= poses[1] + threshold && items[2].anchoredPosition.x >= poses[2] - threshold && items[2].anchoredPosition.x <= poses[2] + threshold;

    }
}
