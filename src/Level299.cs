/*
 * Makes a rabbit chase a dragged carrot and collect coins. The first drag start turns on movement
 * and starts a looping hop animation. FixedUpdate then steps the rabbit's body toward the carrot
 * on each physics step. The rabbit's trigger hides each coin it touches and wins when the count
 * reaches 8.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;
public class Level299 : MonoBehaviour
{
    public AudioClip collectAudio;
    public AudioClip jumpAudio;
    public Transform canvas;
    public float rabbitSpeed;
    public Rigidbody2D rabbit;

    public DraggableItemV2 carrot;
    void Start()
    {
        carrot.DragStartedEvent.AddListenerOnce(() =>
        {
            move = true;
            // Making the carrot the last sibling draws it above the other UI.
            carrot.transform.SetAsLastSibling();

            int p = 0;
            jumpAudio.Play();
            // Yoyo-loops child 1 to y 25 forever; each step is half a hop, so playing on even
            // steps sounds once per up-and-down cycle.
            rabbit.transform.GetChild(1).GetComponent<RectTransform>().DOAnchorPosY(25f, 0.5f).SetLoops(-1, LoopType.Yoyo).OnStepComplete(() =>
            {
                p++;
                if (p % 2 == 0) jumpAudio.Play();
            });
        });

        rabbit.GetComponent<TriggerEmitter>().OnTriggerEnter2d.AddListener(
            coll =>
            {
                if (coll.name.Contains("coin"))
                {
                    collectAudio.Play();
                    coll.gameObject.SetActive(false);
                    count++;

                    // The check uses exact equality, so the win fires once, on the eighth coin.
                    if (count == 8)
                    {
                        GameManager.WinGame(transform, 1f);
                    }
                }
            });
    }
    public int count;
    public bool move;


    void FixedUpdate()
    {
        if (move)
        {
            Vector2 dir = carrot.transform.position - rabbit.transform.position;

            // Scales the step by the canvas scale, so rabbitSpeed is in canvas units per second;
            // 400 × 0.01 × 0.02 gives 0.08 world units. When the carrot is closer than that, dir
            // keeps the full gap, so the rabbit lands on the carrot without overshooting.
            Vector2 vel = (dir.normalized * rabbitSpeed * canvas.localScale.x * Time.fixedDeltaTime);
            if (vel.magnitude < dir.magnitude)
            {
                dir = vel;
            }

            rabbit.MovePosition(rabbit.position + dir);
            // Flips the rabbit to face its move direction; Mathf.Sign returns 1 for zero, so a
            // purely vertical move faces right.
            rabbit.transform.localScale = new Vector3(Mathf.Sign(dir.x), 1, 1);
        }
    }
}
