/*
 * Nine swipeable items must all be sent off screen, each one only after the items it depends on
 * have gone. Each item's swipe listener calls Move with its own index, the indexes that must
 * already have left, and a direction. Move checks those items against the shared left array, then
 * starts that item's tweens and marks it as gone. Once the ninth item has left, the level is won
 * after a two-second wait.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class Level383 : LevelBase
{
    public SwipeableItem[] items;
    public bool[] left = new bool[9];
    public int count;
    public float speed = 200;

    void Start()
    {
        // Dependencies form a chain: 7 waits on 1 and 4, 1 and 5 wait on 2, 4 on 5, 6 on 7 and 8,
        // 3 on 6, so items 0, 2 and 8 are the only ones free at the start.
        items[0].onSwiped.AddListener(() =>
        {
            Move(0, null, Vector2.left);
        });

        items[1].onSwiped.AddListener(() =>
        {
            Move(1, new[] { 2 }, Vector2.right);
        });

        items[2].onSwiped.AddListener(() =>
        {
            Move(2, null, Vector2.right);
        });

        items[3].onSwiped.AddListener(() =>
        {
            Move(3, new[] { 6 }, Vector2.down);
        });

        items[4].onSwiped.AddListener(() =>
        {
            Move(4, new[] { 5 }, Vector2.right);
        });

        items[5].onSwiped.AddListener(() =>
        {
            Move(5, new[] { 2 }, Vector2.up);
        });

        items[6].onSwiped.AddListener(() =>
        {
            Move(6, new[] { 7, 8 }, Vector2.right);
        });

        items[7].onSwiped.AddListener(() =>
        {
            Move(7, new[] { 1, 4 }, Vector2.up);
        });

        items[8].onSwiped.AddListener(() =>
        {
            Move(8, null, Vector2.down);
        });
    }

    void Move(int index, int[] blockers, Vector2 dir)
    {
        if (blockers != null)
        {
            // All is true only if every listed item has already left, so one item still in place
            // cancels the swipe.
            if (!blockers.All(v => (left[v])))
            {
                return;
            }
        }

        // An item that has already left is not counted again.
        if (left[index])
        {
            return;
        }
        count++;

        items[index].GetComponent<RectTransform>().DOScale(new Vector3(1f, 0.9f, 1f), 0.25f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
        // The tween is relative and speed-based, so it travels 5000 units in the swipe direction
        // over 5000 / speed seconds, which is 25 seconds at the default speed of 200.
        items[index].GetComponent<RectTransform>().DOAnchorPos(dir*5000, speed).SetRelative(true).SetSpeedBased(true).SetEase(Ease.Linear);
        
        left[index] = true;

        // Because of the left guard above, count can only reach 9 once, when each of the nine
        // items has left exactly once.
        if (count == 9)
        {
            this.WaitAndDo(2f, () =>
            {
                Win(null, 1.5f);
            });
        }
    }
}
