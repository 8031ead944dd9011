/*
 * Runs a puzzle where dragging one item onto another swaps their slots. positions holds each
 * slot's starting anchored position, and poses maps each item to its current slot, or to -1 while
 * the pushed item slides. CheckWin tests the target order after each slide.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Level317 : MonoBehaviour
{
    public AudioClip slideAudio;
    Vector2[] positions;
    public TriggerEmitter[] items;
    Dictionary<GameObject, int> poses = new Dictionary<GameObject, int>();
    bool over;
    // Start is called before the first frame update
    void Start()
    {
        positions = new Vector2[items.Length];
        for (int i = 0; i < positions.Length; i++)
        {
            positions[i] = items[i].GetComponent<RectTransform>().anchoredPosition;
            poses.Add(items[i].gameObject, i);
            int curInd = i;
            TriggerEmitter item = items[i];
            items[i].OnTriggerEnter2d.AddListener((coll) =>
            {
                // A negative slot marks an item mid-swap; no contact swaps while one slides.
                if (poses[item.gameObject] < 0) return;
                if (poses.ContainsValue(-1)) return;
                if (!item.GetComponent<DraggableItemV2>().dragging) return;

                // coll must be one of the items, or this lookup throws. For example, dragging the
                // slot-0 item onto the slot-1 item gives swapi1 1 and swapi2 0, so the hit item
                // slides to positions[0] while the dragger takes slot 1.
                int swapi1 = poses[coll.gameObject];
                int swapi2 = poses[item.gameObject];

                // The item hit stays marked -1 until it reaches its new slot; the dragger takes its
                // new slot at once.
                poses[coll.gameObject] = -1;

                poses[item.gameObject] = swapi1;

                slideAudio.Play();
                coll.GetComponent<RectTransform>().DOAnchorPos(positions[swapi2], 0.5f).OnComplete(()=>
                {
                    poses[coll.gameObject] = swapi2;
                    CheckWin();
                });
            });

            items[curInd].GetComponent<DraggableItemV2>().DragEndedEvent.AddListener(()=>
            {
                // Skipped while this item is sliding; otherwise it snaps back to the position of
                // its assigned slot.
                if(poses[item.gameObject] >= 0)
                {
                    item.GetComponent<RectTransform>().DOAnchorPos(positions[poses[item.gameObject]], 0.5f).OnComplete(()=>
                    {
                        
                    });
                }
            });
        }
    }

    void CheckWin()
    {
        if(over) return;
        // The target order is items[0] in slot 2, items[1] in slot 0 and items[2] in slot 1,
        // checked only when a slide ends.
        if(poses[items[0].gameObject] == 2 && poses[items[1].gameObject] == 0 && poses[items[2].gameObject] == 1)
        {
            over = true;
            GameManager.WinGame(transform,0.5f);
            foreach(var item in items)
            {
                item.GetComponent<DraggableItemV2>().Disable();
            }
        }
    }
}
