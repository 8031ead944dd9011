/*
 * Runs a sliding-brush puzzle on a 4×4 grid of items, indexed row by row as index = y*4 + x. A
 * swipe slides the brush one cell at a time in that direction, revealing each cell it enters,
 * until it reaches the grid edge or the cell holding the bucket. The player drags the bucket onto
 * a cell to use it as a stop. The level is won once every item is active.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level377 : LevelBase
{
    /// <summary>
    /// Grid cell the bucket blocks, or -1 when the bucket rests off the grid.
    /// </summary>
    public int bucketIndex = -1;
    /// <summary>
    /// Brush's current cell; 3 is x=3, y=0.
    /// </summary>
    public int brushIndex = 3;

    public SwipeableItem brush;
    public DraggableItemV2 bucket;
    public Transform[] items;

    public bool isTouching;
    /// <summary>
    /// True while a slide is running; swipes are ignored until the slide stops.
    /// </summary>
    public bool isMoving;

    private void Start()
    {
        bucket.GetComponent<TriggerEmitter>().OnTriggerEnter2d.AddListener((coll) =>
        {
            if (coll.name == "trig")
            {
                isTouching = true;
            }
        });
        bucket.GetComponent<TriggerEmitter>().OnTriggerExit2d.AddListener((coll) =>
        {
            if (coll.name == "trig")
            {
                isTouching = false;
            }
        });

        bucket.DragEndedEvent.AddListener(() =>
        {
            // A bucket dropped away from any "trig" collider blocks nothing.
            if (!isTouching)
            {
                bucketIndex = -1;
                return;
            }

            var index = GetClosestItem();

            AudioManager.PlaySnap();

            bucketIndex = index;
            // Snaps the bucket onto the cell nearest to where it was dropped.
            bucket.transform.position = items[index].position;
        });

        // Swipe options 0 to 3 map to right, down, left and up.
        brush.swipeOptions[0].onSwiped.AddListener(() =>
        {
            if (isMoving)
                return;
            Move(Dir.right);
        });
        brush.swipeOptions[1].onSwiped.AddListener(() =>
        {
            if (isMoving)
                return;
            Move(Dir.down);
        });
        brush.swipeOptions[2].onSwiped.AddListener(() =>
        {
            if (isMoving)
                return;
            Move(Dir.left);
        });
        brush.swipeOptions[3].onSwiped.AddListener(() =>
        {
            if (isMoving)
                return;
            Move(Dir.up);
        });
    }

    private enum Dir
    {
        left,
        right,
        up,
        down
    }

    void Move(Dir dir)
    {
        var vec = ToVec(brushIndex);
        // For bucketIndex -1, the C# remainder gives x = -1 and FloorToInt(-0.25) gives y = -1. No
        // step can reach that cell, so nothing blocks the brush.
        var bucketVec = ToVec(bucketIndex);

        Vector2Int v2 = Vector2Int.zero;

        if (dir == Dir.left)
            v2 = new Vector2Int(vec.x - 1, vec.y);
        if (dir == Dir.right)
            v2 = new Vector2Int(vec.x + 1, vec.y);
        // Up lowers y, which moves back one row of four indices.
        if (dir == Dir.up)
            v2 = new Vector2Int(vec.x, vec.y - 1);
        if (dir == Dir.down)
            v2 = new Vector2Int(vec.x, vec.y + 1);

        // The slide stops when the next cell holds the bucket or lies outside columns and rows
        // 0–3. Example: with the brush at 3, (3,0), and the bucket at 1, a left swipe moves the
        // brush to 2 and then stops, because (1,0) is blocked.
        if (!(bucketVec.x == v2.x && bucketVec.y == v2.y))
        {
            if (v2.x >= 0 && v2.x <= 3 && v2.y >= 0 && v2.y <= 3)
            {
                isMoving = true;
                
                brushIndex = ToInt(v2);

                items[brushIndex].gameObject.SetActive(true);
                // The entered cell appears at once and fades to white after a 0.5 s delay, while
                // the brush takes 1 s to travel there.
                items[brushIndex].GetComponent<Image>().DOColor(Color.white, 0.5f).SetDelay(0.5f);

                brush.transform.DOMove(items[brushIndex].position, 1).OnComplete(()=>
                    {
                        if (items.All(v => v.gameObject.activeSelf))
                        {
                            Win(null, 1.5f);
                        }
                        else
                        {
                            // After each step the slide continues in the same direction unless the
                            // puzzle is solved. The recursion ends at the fall-through that clears
                            // isMoving.
                            Move(dir);
                        }
                    }
                );
                return;
            }
        }

        isMoving = false;
    }

    Vector2Int ToVec(int index)
    {
        // Inverse of ToInt: 6 gives (2,1).
        return new Vector2Int(index % 4, Mathf.FloorToInt(index / 4f));
    }

    int ToInt(Vector2Int v)
    {
        return (v.y * 4) + v.x;
    }

    /// <summary>
    /// Linear search for the item nearest the bucket; ties keep the lower index.
    /// </summary>
    int GetClosestItem()
    {
        var index = 0;
        var dist = Vector2.Distance(bucket.transform.position, items[0].position);

        for (int i = 1; i < items.Length; i++)
        {
            var _dist = Vector2.Distance(bucket.transform.position, items[i].position);

            if (_dist < dist)
            {
                dist = _dist;
                index = i;
            }
        }

        return index;
    }
}
