/*
 * Runs a sliding puzzle over a list of swipeable items laid out as three rows of three, with
 * indices 0 to 8 in reading order. It also handles a draggable lion whose trigger ends the level.
 * Start wires each item's swipe options to one of four swipe methods. Each method finds the item's
 * current index, rejects moves off the grid edge, tweens the item and its neighbour into each
 * other's place, and swaps their list entries so later lookups see the new layout. The list is the
 * only shared state, and it has to stay in step with the on-screen positions.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Level195 : MonoBehaviour
{
    public AudioClip slideSound;
    public AudioClip snapSound;

    public TriggerEmitter lion;

    void Start()
    {
        for (int i = 0; i < items.Count; i++)
        {
            SwipeableItem item = items[i];
            // A null entry marks an empty cell. It gets no listeners and can only be filled by a
            // neighbour sliding into it.
            if (item != null)
            {
                
                //up 0 right 1 down 2 left 4
                item.swipeOptions[0].onSwiped.AddListener(() => 
                {
                    SwipeUp(item);
                });

                item.swipeOptions[1].onSwiped.AddListener(() =>
                {
                    SwipeRight(item);
                });

                item.swipeOptions[2].onSwiped.AddListener(() =>
                {
                    SwipeDown(item);
                });

                // Slot 3 is also routed to SwipeDown, and left comes from slot 4, as the note above
                // lists.
                item.swipeOptions[3].onSwiped.AddListener(() =>
                {
                    SwipeDown(item);
                });

                item.swipeOptions[4].onSwiped.AddListener(() =>
                {
                    SwipeLeft(item);
                });
            }
        }

        // When the dragged lion's trigger enters a collider, dragging is switched off and the lion
        // snaps to that collider's position. The win prefab is created one second later.
        lion.OnTriggerEnter2d.AddListener((Collider2D coll) =>
        {
            lion.GetComponent<DraggableItemV2>().enabled = false;
            lion.transform.position = coll.transform.position;

            AudioManager.instance.Play(snapSound);

            this.WaitAndDo(1f, () =>
            {
                Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
            });
        });
    }

    /// <summary>
    /// Holds the grid in row-major order, with null for an empty cell. The swipe methods index up
    /// to 8, so the list needs nine entries.
    /// </summary>
    public List<SwipeableItem> items = new List<SwipeableItem>();

    //Kutular 0 1 2 .. 7 8 olarak sıralandı

    void SwipeUp(SwipeableItem item)
    {
        int ind = items.FindIndex((SwipeableItem v) =>
        {
             return v == item;
        });

        // Indices 0 to 2 are the top row, which has nothing above it.
        if (ind <= 2) 
        {
            return;
        }

        // Any unfinished move tweens are completed first, so relative offsets can't stack on top
        // of a half-finished slide.
        DOTween.Kill("move", true);

        // Drawing the moving item last keeps it on top of the item it passes.
        items[ind].transform.SetAsLastSibling();
        // One row up is three indices back. For example, the centre cell 4 moves to 1, while the
        // item at 1 slides 165 units down.
        int targetInd = ind - 3;
        if (items[targetInd] != null)
        {
            items[targetInd].GetComponent<RectTransform>().DOAnchorPosY(-165, 0.25f).SetId("move").SetRelative();
        }

        items[ind].GetComponent<RectTransform>().DOAnchorPosY(165, 0.25f).SetId("move").SetRelative();

        // The list entries are swapped after the tweens start, so the list matches where the
        // tweens will leave the items.
        SwipeableItem temp = items[ind];
        items[ind] = items[targetInd];
        items[targetInd] = temp;

        slideSound.Play();
    }

    void SwipeDown(SwipeableItem item)
    {
        int ind = items.FindIndex((SwipeableItem v) =>
        {
            return v == item;
        });

        // Indices 6 to 8 are the bottom row, and moving below them would run past the end of the
        // list.
        if (ind > 5)
        {
            return;
        }

        DOTween.Kill("move", true);

        items[ind].transform.SetAsLastSibling();
        int targetInd = ind + 3;
        if (items[targetInd] != null)
        {
            items[targetInd].GetComponent<RectTransform>().DOAnchorPosY(165, 0.25f).SetId("move").SetRelative();
        }

        items[ind].GetComponent<RectTransform>().DOAnchorPosY(-165, 0.25f).SetId("move").SetRelative();

        SwipeableItem temp = items[ind];
        items[ind] = items[targetInd];
        items[targetInd] = temp;

        slideSound.Play();
    }

    //Sol sağ değişimini de % 3 = 0 het 2 durumlarında return edecek
    void SwipeLeft(SwipeableItem item)
    {
        int ind = items.FindIndex((SwipeableItem v) =>
        {
            return v == item;
        });

        // The left column holds cells 0, 3 and 6. For example, 3 % 3 = 0 blocks a left swipe,
        // while 4 moves to 3 and the item at 3 slides 165 units right.
        if (ind % 3 == 0)
        {
            return;
        }

        DOTween.Kill("move", true);

        items[ind].transform.SetAsLastSibling();
        int targetInd = ind - 1;
        if (items[targetInd] != null)
        {
            items[targetInd].GetComponent<RectTransform>().DOAnchorPosX(165, 0.25f).SetId("move").SetRelative();
        }

        items[ind].GetComponent<RectTransform>().DOAnchorPosX(-165, 0.25f).SetId("move").SetRelative();

        SwipeableItem temp = items[ind];
        items[ind] = items[targetInd];
        items[targetInd] = temp;

        slideSound.Play();
    }

    void SwipeRight(SwipeableItem item)
    {
        int ind = items.FindIndex((SwipeableItem v) =>
        {
            return v == item;
        });

        // The right column holds cells 2, 5 and 8, so a right swipe from 5 returns, while a right
        // swipe from 4 moves the item to 5.
        if (ind % 3 == 2)
        {
            return;
        }

        DOTween.Kill("move", true);

        items[ind].transform.SetAsLastSibling();

        int targetInd = ind + 1;
        if (items[targetInd] != null)
        {
            items[targetInd].GetComponent<RectTransform>().DOAnchorPosX(-165, 0.25f).SetId("move").SetRelative();
        }

        items[ind].GetComponent<RectTransform>().DOAnchorPosX(165, 0.25f).SetId("move").SetRelative();

        SwipeableItem temp = items[ind];
        items[ind] = items[targetInd];
        items[targetInd] = temp;

        slideSound.Play();
    }
}
