/*
 * Moves a cat with four direction buttons. Pointer enter and exit set held flags, and Update adds
 * up a per-frame offset and moves the cat's Rigidbody2D with MovePosition. A loop sound plays
 * while any direction is held. When the cat touches an Enemy-tagged collider, over is set and the
 * win spawns; after that Update only stops the sound and the cat no longer moves.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level94 : MonoBehaviour
{
    public RectTransform canvas;
    public Rigidbody2D cat;
    public ButtonExtended btnL, btnR, btnD, btnU;
    public float speed = 5;
    bool over;
    AudioSource AS;
    bool leftPressing, rightPressing, upPressing, downPressing;
    
    // Start is called before the first frame update
    void Start()
    {
        AS = GetComponent<AudioSource>();
        // Scales speed by the canvas width in world units, so speed means canvas widths per
        // second. For example, 5 × 1080 × 0.01 gives 54 units a second.
        speed *= canvas.sizeDelta.x * canvas.transform.localScale.x;
        cat.GetComponent<TriggerEmitter>().OnTriggerEnter2d.AddListener((coll) =>
        {
            if (coll.CompareTag("Enemy"))
            {
                over = true;
                Instantiate(GameManager.instance.correctPrefab, coll.transform.position, Quaternion.identity, transform).WinOnDestroyed();
            }
        });
        btnL.onEnter.AddListener(() =>
        {
            leftPressing = true;
        });
        btnL.onExit.AddListener(() =>
        {
            leftPressing = false;
        });
        btnR.onEnter.AddListener(() =>
        {
            rightPressing = true;
        });
        btnR.onExit.AddListener(() =>
        {
            rightPressing = false;
        });
        btnU.onEnter.AddListener(() =>
        {
            upPressing = true;
        });
        btnU.onExit.AddListener(() =>
        {
            upPressing = false;
        });
        btnD.onEnter.AddListener(() =>
        {
            downPressing = true;
        });
        btnD.onExit.AddListener(() =>
        {
            downPressing = false;
        });
    }

    // Update is called once per frame
    void Update()
    {
        if (over)
        {
            if (AS.isPlaying) AS.Stop();
            return;
        }
        var vec = Vector2.zero;
        bool pressing = false;
        // Flags add up without normalising. Up plus right moves √2 times faster, and left plus
        // right cancels to zero while the sound still plays.
        if (leftPressing)
        {
            vec += Vector2.left * Time.deltaTime * speed;
            pressing = true;
        }

        if (rightPressing)
        {
            vec += Vector2.right * Time.deltaTime * speed;
            pressing = true;
        }

        if (upPressing)
        {
            vec += Vector2.up * Time.deltaTime * speed;
            pressing = true;
        }
        if (downPressing)
        {
            vec += Vector2.down * Time.deltaTime * speed;
            pressing = true;
        }

        // The sound is only started or stopped when its state differs from the pressing state, so
        // it does not restart every frame.
        if (AS.isPlaying && !pressing)
        {
            AS.Stop();
        }
        else if (!AS.isPlaying && pressing)
        {
            AS.Play();
        }
            
        // MovePosition is applied on the next physics step, so movement goes through the physics
        // system instead of setting the transform directly.
        cat.MovePosition(cat.position + vec);
    }
}
