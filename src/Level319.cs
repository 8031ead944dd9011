/*
 * Runs a two-step capture puzzle around a glass. First the glass must be pinch-enlarged past a
 * scale of 2, which snaps it to 2.5 and turns it draggable with its trigger on. Then an object
 * named ghostBody entering the trigger is locked, shrunk and parented into the glass. An object
 * named sun entering after exactly one capture is also locked inside, and that second capture wins
 * the level.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Level319 : MonoBehaviour
{
    public Transform glassRight;
    public bool isScaled;
    public int count;


    void Start()
    {
        // The trigger stays off until Update sees the glass grow past 2, so nothing can be
        // captured before the pinch step.
        glassRight.GetComponent<TriggerEmitter>().enabled = false;
        glassRight.GetComponent<TriggerEmitter>().OnTriggerStay2d.AddListener((Collider2D coll) =>
        {
            if (coll.name == "ghostBody")
            {
                count++;
                coll.enabled = false;
                coll.GetComponent<DraggableItemV2>().Disable();
                AudioManager.PlaySnap();
                coll.transform.localScale = Vector3.one * 0.8f;
                coll.transform.position = glassRight.transform.position;
                coll.transform.SetParent(glassRight);
            }

            // The sun only counts when count is exactly 1, so dropping the sun in before the ghost
            // does nothing.
            if (coll.name == "sun" && count == 1)
            {
                count++;
                coll.transform.SetParent(glassRight);
                coll.GetComponent<DraggableItemV2>().Disable();
                AudioManager.PlaySnap();
                coll.transform.position = glassRight.transform.position;
                GameManager.WinGame(transform, 1.5f);
            }
        });
    }

    private void Update()
    {
        if (!isScaled)
        {
            // On crossing 2 the scale jumps to 2.5 and pinching is switched off. isScaled stops
            // this block from running again.
            if (glassRight.localScale.x > 2f)
            {
                isScaled = true;
                
                AudioManager.PlaySnap();
                glassRight.localScale = Vector3.one * 2.5f;
                glassRight.GetComponent<PinchableItem>().enabled = false;
                glassRight.GetComponent<DraggableItemV2>().enabled = true;
                glassRight.GetComponent<TriggerEmitter>().enabled = true;
            }
        }

    }
    }
