/*
 * Runs a level where two bones must each be swiped while touching the "mask" collider. A swipe
 * rotates its bone, and the win fires from whichever rotation finishes last, once both bones are
 * done.
 */
using DG.Tweening;
using UnityEngine;
public class Level396 : LevelBase
{
    public bool bone1Done;
    public bool bone2Done;
    public SwipeableItem bone1;
    public SwipeableItem bone2;
    public GameObject face1;
    public GameObject face2;
    private void Start()
    {
        bone1.GetComponent<TriggerEmitter>().OnTriggerEnter2d.AddListener((coll) => {
            // Bone1's swipe is enabled only while it is inside the mask and not yet done, so a
            // finished bone cannot be swiped again.
            if(coll.name == "mask" && !bone1Done)
            {
                bone1.enabled = true;
            }
        });

        bone1.GetComponent<TriggerEmitter>().OnTriggerExit2d.AddListener((coll) =>
        {
            if (coll.name == "mask")
            {
                bone1.enabled = false;
            }
        });


        bone2.GetComponent<TriggerEmitter>().OnTriggerEnter2d.AddListener((coll) =>
        {
            if (coll.name == "mask")
            {
                bone2.enabled = true;
            }
        });

        bone2.GetComponent<TriggerEmitter>().OnTriggerExit2d.AddListener((coll) =>
        {
            if (coll.name == "mask" && !bone2Done)
            {
                bone2.enabled = false;
            }
        });

        // The listener is added only once; the done flag is set and swiping is disabled before the
        // 1 second rotation starts.
        bone1.onSwiped.AddListenerOnce(() =>
        {
            bone1Done = true;
            bone1.enabled = false;
            bone1.transform.DORotate(new Vector3(0,0,-66), 1).OnComplete(() =>
            {
                // The over flag keeps Win from firing twice if both rotations complete together.
                if (over)
                    return;

                // Wins only when the other bone is done and its rotation tween has finished.
                // Example: bone1 completes its rotation while bone2's is still running, so nothing
                // happens here, and bone2's completion then triggers the win.
                if (bone2Done && !DOTween.IsTweening(bone2.transform))
                {
                    over = true;
                    face1.ReplaceWith(face2);
                    Win();
                }
            });
        });
        bone2.onSwiped.AddListenerOnce(() =>
        {
            bone2Done = true;
            bone2.enabled = false;

            bone2.transform.DORotate(new Vector3(0, 0, 37), 1).OnComplete(() =>
            {
                if (over)
                    return;

                if (bone1Done && !DOTween.IsTweening(bone1.transform))
                {
                    over = true;
                    face1.ReplaceWith(face2);
                    Win();
                }
            });
        });

    }
}
