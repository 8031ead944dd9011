/*
 * Tracks whether the dragged chicken's trigger is overlapping a collider. If a drag ends while it
 * is, it swaps in a heavy sprite, replaces the first stool object with the second, plays crack and
 * wake-up sounds and wins after 1.5 seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Level323 : MonoBehaviour
{
    public AudioClip chikcneWakeupAudio;
    public AudioClip crackAudio;
    public DraggableItemV2[] chickens;
    public TriggerEmitter chicken;
    public bool isTouching;
    public GameObject tabure1;
    public GameObject tabure2;
    public Sprite heavySprite;

    void Start()
    {
        this.chicken.OnTriggerEnter2d.AddListener((Collider2D coll) =>
        {
            // Enter and exit just set or clear the flag for any collider, whatever its name.
            isTouching = true;
        });
        this.chicken.OnTriggerExit2d.AddListener((Collider2D coll) =>
        {
            isTouching = false;
        });
        this.chicken.GetComponent<DraggableItemV2>().DragEndedEvent.AddListener(() =>
        {
            if (isTouching)
            {
                // Dragging and the emitter are switched off so the drop cannot repeat.
                this.chicken.GetComponent<DraggableItemV2>().enabled = false;
                this.chicken.enabled = false;
                this.chicken.GetComponent<Image>().sprite = heavySprite;
                this.chicken.GetComponent<Image>().SetNativeSize();
                tabure1.ReplaceWith(tabure2);
                crackAudio.Play();
                chikcneWakeupAudio.Play(0.3f);
                
                GameManager.WinGame(transform, 1.5f);
            }
        });
        // Moving a dragged chicken to the last sibling draws it above the other UI items.
        foreach (var chicken in chickens)
        {
            chicken.DragStartedEvent.AddListener(() =>
                {
                    chicken.transform.SetAsLastSibling();
                });
        }
    }



}
