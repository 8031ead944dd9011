/*
 * A scrolling obstacle course where blocks and a tall block slide left while guys jump over
 * obstacles. Each frame, the drag handle button follows the tall block's x. While the handle is
 * held, its height follows the pointer and sets the tall block's sprite and collider height. A guy
 * can jump only while touching "linebottom", and touching "troll" restarts the level. The level is
 * won when the tall block touches "troll" or passes x -6.5.
 */
using DG.Tweening;
using UnityEngine;

public class Level390 : LevelBase
{
    public float speed = 1;
    public float jumpHeight = 4;
    public AudioClip jumpAudio;
    public TriggerEmitter[] blocks;
    public TriggerEmitter blockUp;
    public TriggerEmitter[] guys;
    public bool isPaused;
    public ButtonTrigger button;
    SpriteRenderer blockUpSR;
    BoxCollider2D blockUpBC;
    public float startY;
    public bool isPressing;
    public float startPosY;

    void LateUpdate()
    {
        button.transform.position = button.transform.position.Set(x: blockUp.transform.position.x, z: -10);
        // Height is 5.22 plus the handle's y, with a floor of 2.6. A handle at y -1 gives 4.22,
        // while a handle at y -4 would give 1.22 and so uses 2.6.
        blockUpSR.size = blockUpSR.size.Set(y: Mathf.Max(2.6f, (5.220f + button.transform.position.y)));
        blockUpBC.size = blockUpBC.size.Set(y: Mathf.Max(2.6f, (5.220f + button.transform.position.y)));
        // Offsetting the collider by half its height keeps its bottom at the block's pivot, so the
        // block grows upward only.
        blockUpBC.offset = new Vector2(blockUpBC.offset.x, blockUpBC.size.y/2);

        if (isPressing)
        {
            var pointerY = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;

            // The handle moves by the pointer's vertical travel since the press, measured from
            // where the handle was at the press, so it does not jump to the pointer.
            button.transform.position = button.transform.position.Set(y: startPosY - startY + pointerY, z: -10);
        }
        
        if (!over && blockUp.transform.position.x < -6.5f)
        {
            over = true;
            Win(null, 1.5f);
        }
    }
    
    void Start()
    {
        button.onPress.AddListener(() =>
        {
            isPressing = true;
            startY = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
            startPosY = button.transform.position.y;
        });

        button.onRelease.AddListener(() =>
        {
            isPressing = false;
            // On release, the handle snaps back to the top of the block, 0.653 below the sprite's
            // top edge.
            button.transform.position = new Vector3(blockUp.transform.position.x, blockUp.transform.position.y + blockUpSR.size.y - 0.653f);
        });

        // These are cached in Start, which runs before the first LateUpdate that uses them.
        blockUpBC = blockUp.GetComponent<BoxCollider2D>();
        blockUpSR = blockUp.GetComponent<SpriteRenderer>();


        foreach (var item in guys)
        {
            var guyRB = item.GetComponent<Rigidbody2D>();
            var guyBT = item.GetComponent<ButtonTrigger>();
            
            item.OnCollisionEnter2d.AddListener(coll =>
            {
                if (over)
                {
                    return;
                }
                
                if (coll.collider.name == "troll")
                {
                    over = true;
                    // Stops every block tween tagged with SetId(this) below, so the course freezes
                    // on a loss.
                    DOTween.Kill(this);
                    Res();
                }
                else if (coll.collider.name == "linebottom")
                {
                    // Pressing a guy does anything only while it is in contact with "linebottom",
                    // so it cannot jump again in mid-air.
                    guyBT.interactable = true;
                }
            });
            item.OnCollisionExit2d.AddListener(coll =>
            {
                if (over)
                {
                    return;
                }
                
                if (coll.collider.name == "linebottom")
                {
                    guyBT.interactable = false;
                }
            });
            item.OnTriggerEnter2d.AddListener(coll =>
            {
                if (over)
                {
                    return;
                }
                
                if (coll.name == "troll")
                {
                    over = true;
                    DOTween.Kill(this);
                    Res();
                }
            });
            
            
            guyBT.onPress.AddListener(() =>
            {
                if (over)
                {
                    return;
                }
                
                jumpAudio.Play();
                
                // jumpHeight is the size of the upward force, not a height in units.
                guyRB.AddForce(Vector2.up*jumpHeight);
            });
        }

        foreach (var item in blocks)
        {
            // A speed-based tween toward x -500, so each block moves at speed units per second,
            // and the time it takes depends on how far the block starts from -500.
            item.transform.DOMoveX(-500, speed).SetSpeedBased(true).SetId(this);
        }
        blockUp.transform.DOMoveX(-500, speed).SetSpeedBased(true).SetId(this);
        blockUp.OnTriggerEnter2d.AddListener(coll =>
        {
            if (coll.name == "troll")
            {
                // Kills tweens whose id is "hand"; the block tweens, tagged with this component,
                // keep running.
                DOTween.Kill("hand");
                
                over = true;
                Win(null, 1.5f);
            }
        });
    }
}
