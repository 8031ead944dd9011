/*
 * Runs a two-stage scene. Dropping the sword into "hole1" hides the sword and starts the Animator.
 * AnimDone then returns the sword to its start position with dragging off and unlocks the candle.
 * Dropping the candle into "hole1" after that hides the hole, shows hole2 and starts a timed
 * ending.
 */
using DG.Tweening;
using UnityEngine;

public class Level391 : LevelBase
{
    public AudioClip yayAudio;
    public AudioClip kayAudio;
    public AudioClip kazAudio;

    private void Start()
    {
        swordPos = sword.transform.localPosition;

        sword.OnTriggerEnter2d.AddListener(coll =>
        {
            if (coll.name == "hole1")
            {
                kazAudio.Play();
                
                sword.gameObject.SetActive(false);

                GetComponent<Animator>().enabled = true;
            }
        });

        candle.OnTriggerEnter2d.AddListener(coll =>
        {
            // Until AnimDone sets isAnimDone, the candle touching the hole does nothing.
            if (isAnimDone && coll.name == "hole1")
            {
                coll.gameObject.SetActive(false);
                
                hole2.SetActive(true);

                // One second later each kids[i] moves to kidTargets[i] over one second. After
                // another second the faces swap, kids[2] is mirrored horizontally and the level
                // wins, about two seconds after the drop.
                this.WaitAndDo(1f, () =>
                {
                    kayAudio.Play();

                    for (int i = 0; i < kids.Length; i++)
                    {
                        kids[i].DOAnchorPos(kidTargets[i].anchoredPosition, 1f);
                    }

                    this.WaitAndDo(1f, () =>
                    {
                        yayAudio.Play();
                        face1.ReplaceWith(face2);
                        kids[2].transform.localScale = new Vector3(-1f, 1f, 1f);
                        Win();
                    });
                });
            }
        });
    }

    public void AnimDone()
    {
        sword.GetComponent<DraggableItemV2>().Disable();
        sword.gameObject.SetActive(true);
        sword.transform.localPosition = swordPos;

        isAnimDone = true;
    }

    public TriggerEmitter sword, candle;

    public bool isAnimDone = false;
    public RectTransform[] kids;
    public RectTransform[] kidTargets;

    public GameObject hole2;

    private Vector2 swordPos;

    public GameObject face1, face2;
}
