/*
 * Six draggable items are sorted between a top and a bottom area, and isBot records which area
 * each item is in. While an item is dragged, it is parented to the level itself. Touching the
 * "top" or "bot" trigger updates its flag, and if the area changed, the drag is ended at once. On
 * drag end, the item is parented under the bot or top container, and the win check runs.
 */
using UnityEngine;

public class Level385 : LevelBase
{
    public DraggableItemV2[] items;
    public bool[] isBot = new[] {false, false, false, true, true, true};
    public Transform top;
    public Transform bot;
    public GameObject mons;
    public GameObject normal;

    void Start()
    {
        for (int i = 0; i < items.Length; i++)
        {
            var curInd = i;

            var item = items[i];

            item.DragStartedEvent.AddListener(() =>
            {
                item.transform.SetParent(transform);
            });

            item.GetComponent<TriggerEmitter>().OnTriggerEnter2d.AddListener((coll) =>
            {
                if (coll.name == "top")
                {
                    // The drag is ended only when the item actually crosses into the other area,
                    // so touching the trigger of its current area again has no effect.
                    var b = isBot[curInd];
                    isBot[curInd] = false;
                    if (b)
                    {
                        item.OnPointerUp(null);
                    }
                }
                else if (coll.name == "bot")
                {
                    var b = isBot[curInd];
                    isBot[curInd] = true;
                    if (!b)
                    {
                        item.OnPointerUp(null);
                    }
                }
            });

            item.DragEndedEvent.AddListener(() =>
            {
                item.transform.SetParent(isBot[curInd] ? bot : top);
                
                CheckWin();
            });
        }
    }

    /// <summary>
    /// Counts the items that share item 4's area, including item 4 itself. A count of 2 means item
    /// 4 shares its area with exactly one other item. At the starting layout {F,F,F,T,T,T}, the
    /// count is 3; moving item 3 to the top drops it to 2 and wins.
    /// </summary>
    private void CheckWin()
    {
        var r = 0;
        for (int i = 0; i < isBot.Length; i++)
        {
            if (isBot[i] == isBot[4])
            {
                r++;
            }
        }

        if (r == 2)
        {
            foreach (var item in items)
            {
                item.enabled = false;
            }
            
            normal.SetActive(false);
            mons.SetActive(true);

            Win(null, 1.5f);
        }
    }
}
