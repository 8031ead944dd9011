/*
 * Swipes drive a grid puzzle. Each swipe moves the man one cell if CanMove allows it. Only after a
 * successful step does the zombie take its own step, in the same horizontal direction but the
 * opposite vertical one. Grid cells map to screen offsets of horMoveLength or verMoveLength.
 * CheckWinOrLose runs after every swipe: it resets through Res when both pieces share a cell, and
 * wins when the man reaches (3,4).
 */
using UnityEngine;
using UnityEngine.UI;

public class Level255 : MonoBehaviour
{
    public float horMoveLength = 191;
    public float verMoveLength = 175;
    public Sprite manHappySprite;
    public RectTransform man;
    public RectTransform zombie;
    public SwipeableItem item;

    /// <summary>
    /// Grid coordinates, with x from 0 to 3 and y from 0 to 4 as bounded by CanMove; y grows upward
    /// like Vector2Int.up.
    /// </summary>
    Vector2Int manPos = new Vector2Int(2, 0);
    Vector2Int zombiePos = new Vector2Int(2, 4);

    Vector2Int manStartPos = new Vector2Int(2, 0);
    Vector2Int zombieStartPos = new Vector2Int(2, 4);

    /// <summary>
    /// Anchored screen positions taken in Start, used by Res to put both pieces back.
    /// </summary>
    Vector2 manStartPosReal = Vector2.zero;
    Vector2 zombieStartPosReal = Vector2.zero;

    enum Dir { Left, Right, up, Down }

    void Start()
    {
        manStartPosReal = man.anchoredPosition;
        zombieStartPosReal = zombie.anchoredPosition;

        // Swipe options map to directions by index, and options 2 and 3 both map to Down.
        item.swipeOptions[0].onSwiped.AddListener(() => Swipe(Dir.up));
        item.swipeOptions[1].onSwiped.AddListener(() => Swipe(Dir.Right));
        item.swipeOptions[2].onSwiped.AddListener(() => Swipe(Dir.Down));
        item.swipeOptions[3].onSwiped.AddListener(() => Swipe(Dir.Down));
        item.swipeOptions[4].onSwiped.AddListener(() => Swipe(Dir.Left));
    }

    void Swipe(Dir dir)
    {
        Vector2Int added = Vector2Int.zero;
        Vector2 addedPos = Vector2.zero;
        // The step length in screen units depends only on the axis, so a cell can be wider than it
        // is tall.
        float moveLength = (dir == Dir.Left || dir == Dir.Right) ? horMoveLength : verMoveLength;
        if (dir == Dir.Down)
        {

            added = Vector2Int.down;
            addedPos = Vector2.down;
        }

        if (dir == Dir.up)
        {
            added = Vector2Int.up;
            addedPos = Vector2.up;
        }

        if (dir == Dir.Left)
        {
            added = Vector2Int.left;
            addedPos = Vector2.left;
        }

        if (dir == Dir.Right)
        {
            added = Vector2Int.right;
            addedPos = Vector2.right;
        }


        

        if (CanMove(manPos, dir))
        {
            manPos = manPos + added;
            man.anchoredPosition = man.anchoredPosition + addedPos * moveLength;

            AudioManager.PlaySnap();

            //zombi．mizin anına göre davranabilecekse zombiyemde üst alt durumları için
            //tersini alıyorum yani zombi mizin arkasından geliyor olmlası gerek
            Dir dir2 = dir;
            // Example: the man at (2,1) swipes Down to (2,0), so added is (0,-1). The zombie at
            // (2,3) is checked for up, and sign -1 turns its step into (0,1), taking it to (2,4).
            if (dir == Dir.Down) dir2 = Dir.up; else if (dir == Dir.up) dir2 = Dir.Down;

            if (CanMove(zombiePos, dir2))
            {
                // The sign flips only the vertical step, so the move made matches dir2, which
                // CanMove has just approved.
                int sign = (dir2 == Dir.Left || dir2 == Dir.Right) ? 1 : -1;
                zombiePos = zombiePos + added * sign;
                zombie.anchoredPosition = zombie.anchoredPosition + addedPos * moveLength * sign;
                print(zombiePos);
            }
        }
        

        CheckWinOrLose();
    }

    /// <summary>
    /// Runs when the wrong prefab is destroyed. It restores both grid and screen positions and
    /// re-enables swiping.
    /// </summary>
    void Res()
    {
        man.anchoredPosition = manStartPosReal;
        zombie.anchoredPosition = zombieStartPosReal;

        manPos = manStartPos;
        zombiePos = zombieStartPos;

        item.enabled = true;
    }

    /// <summary>
    /// Returns false for walls: the four border cases plus six specific cell-and-direction pairs.
    /// For example, from (0,2) neither Right nor Down is allowed.
    /// </summary>
    bool CanMove(Vector2Int pos, Dir dir)
    {
        return !((pos.x == 0 && pos.y == 1 && dir == Dir.up) ||
                (pos.x == 1 && pos.y == 2 && dir == Dir.Left) ||
                (pos.x == 1 && pos.y == 4 && dir == Dir.Left) ||
                (pos.x == 0 && pos.y == 2 && dir == Dir.Right) ||
                (pos.x == 0 && pos.y == 2 && dir == Dir.Down) ||
                (pos.x == 0 && pos.y == 4 && dir == Dir.Right) ||
                (dir == Dir.Left && pos.x == 0) ||
                (dir == Dir.Right && pos.x == 3) ||
                (dir == Dir.up && pos.y == 4) ||
                (dir == Dir.Down && pos.y == 0));
    }
    void CheckWinOrLose()
    {
        // Checked before the goal, so ending on the goal cell together with the zombie counts as a
        // loss.
        if(manPos.x == zombiePos.x && manPos.y == zombiePos.y)
        {
            // Swiping stays off until the wrong prefab is destroyed and Res turns it back on.
            item.enabled = false;
            var wrong = Instantiate(GameManager.instance.wrongPrefab, transform);
            wrong.OnDestroyed(Res);
        }
        else if(manPos.x == 3 && manPos.y == 4)
        {
            man.GetComponent<Image>().sprite = manHappySprite;
            item.enabled = false;

            var correct = Instantiate(GameManager.instance.correctPrefab, transform);
            correct.WinOnDestroyed();
        }
    }
}
