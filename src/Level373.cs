/*
 * Runs a swap puzzle of five draggable items plus a mask that must be turned upside down. poses
 * maps each item to its slot index, and positions holds each slot's anchored position. Dragging
 * one item onto another swaps their slots: the displaced item tweens into the freed slot, and the
 * dragged item settles into its new slot when released. A two-finger gesture switches the mask
 * from dragging to rotating until it nears 180 degrees, and CheckWin runs after each finished swap
 * and after the rotation.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level373 : LevelBase
{
    private void Start()
    {
        maskDI = mask.GetComponent<DraggableItemV2>();
        
        // Slot i is item i's starting position, so every item begins in the slot that matches its
        // array index.
        positions = new Vector2[items.Length];

        for (int i = 0; i < positions.Length; i++)
        {
            positions[i] = items[i].GetComponent<RectTransform>().anchoredPosition;
            
            poses.Add(items[i].gameObject, i);

            // These per-iteration copies make each listener keep its own item.
            var ii = i;
            var item = items[i];
            items[i].OnTriggerEnter2d.AddListener((coll) =>
            {
                // Swaps are skipped while an item is mid-swap or when the item isn't the one being
                // dragged. This stops both triggers from firing the same swap twice.
                if (poses[item.gameObject] < 0)
                {
                    return;
                }

                if (poses.ContainsValue(-1))
                {
                    return;
                }

                if (!item.GetComponent<DraggableItemV2>().dragging)
                {
                    return;
                }

                // poseC is the other item's slot and poseS is the dragged item's slot. Dragging
                // the slot-1 item onto the slot-3 item moves the dragged item to slot 3 and tweens
                // the other item into slot 1.
                int poseC = poses[coll.gameObject];
                int poseS = poses[item.gameObject];

                // The dragged item takes its new slot at once, and the other item is marked busy until
                // it has animated into its new slot.
                poses[coll.gameObject] = -1;

                poses[item.gameObject] = poseC;
                
                swipeAudio.Play();
                
                coll.GetComponent<RectTransform>().DOAnchorPos(positions[poseS], 0.5f).OnComplete(() =>
                {
                    poses[coll.gameObject] = poseS;
                    CheckWin();
                });
            });

            items[ii].GetComponent<DraggableItemV2>().DragEndedEvent.AddListener(() =>
            {
                // When released, the item glides to its current slot's position, so a drop
                // anywhere snaps back into the grid. It is skipped while the item is marked -1 and
                // is still being animated.
                if (poses[item.gameObject] >= 0)
                {
                    item.GetComponent<RectTransform>().DOAnchorPos(positions[poses[item.gameObject]], 0.5f).OnComplete(() =>
                    {
                    });
                }
            });
        }
        
        // This first check cannot pass yet, because isRotated starts false.
        CheckWin();
    }

    private Dictionary<GameObject, int> poses = new Dictionary<GameObject, int>();

    public AudioClip swipeAudio;

    private Vector2[] positions;

    public TriggerEmitter[] items;

    public RotateableItem mask;

    private void CheckWin()
    {
        if (over)
        {
            return;
        }

        // The solved layout puts items 0 to 4 in slots 2, 4, 0, 3 and 1, and the mask must already
        // be rotated.
        if (poses[items[0].gameObject] == 2 && poses[items[1].gameObject] == 4 && poses[items[2].gameObject] == 0 &&
            poses[items[3].gameObject] == 3 && poses[items[4].gameObject] == 1 && isRotated)
        {
            over = true;
            GameManager.WinGame(transform, 0.5f);
            
            foreach (var t in items)
            {
                t.GetComponent<DraggableItemV2>().Disable();
            }
        }
    }

    private bool isRotated = false;

    private DraggableItemV2 maskDI;
    
    private void Update()
    {
        if (isRotated)
        {
            return;
        }
        
        // Exactly two touches switch the mask to rotation and freeze its dragging. Any other touch
        // count restores dragging, so the mask only rotates while both fingers stay down.
        if (Input.touchCount == 2)
        {
            maskDI.Disable();
            mask.enabled = true;
        }
        else
        {
            maskDI.Enable();
            mask.enabled = false;
        }

        float maskRot = mask.transform.eulerAngles.z.ClampAngle0360();

        // Any angle within 10 degrees of 180 counts. The mask then snaps to exactly 180, rotation
        // is turned off, and Update stops handling it.
        if (maskRot >= 170f && maskRot <= 190f)
        {
            isRotated = true;
            mask.enabled = false;
            maskDI.Enable();
            mask.transform.localRotation = Quaternion.Euler(0f, 0f, 180f);
            CheckWin();
        }
    }
}
