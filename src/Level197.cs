/*
 * Drives a bucket-and-dog scene through an Animator and a state number. Dropping the bucket on its
 * target plays "state2". State2End then restores an empty bucket and sets state 2, a shake plays
 * "state4", and PlayState4 swaps the dog objects and ends the level. State2End, PlayState4 and
 * PlayDamlaSound are public and are not called in this file.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level197 : MonoBehaviour
{
    public AudioClip damlaSound;
    public AudioClip kovaSound;
    public AudioClip silkelenmeSound;

    public TriggerEmitter kova;

    public Sprite kovaEmpty;

    public GameObject dog3;
    public GameObject dog4;

    /// <summary>
    /// Starts at 1. Only state 2 lets a shake through, and the shake handler moves it on to 3 so
    /// further shakes do nothing.
    /// </summary>
    int state = 1;

    private bool bucketDropped;

    void Start()
    {
        kova.OnTriggerEnter2d.AddListener((Collider2D coll) =>
        {
            // The flag makes the drop handler run once, even if the trigger fires again.
            if (bucketDropped) return;
            bucketDropped = true;
            // Releases the drag explicitly before hiding the object so the DraggableItemV2 is not
            // left mid-drag.
            kova.GetComponent<DraggableItemV2>().OnPointerUp(null);
            kova.enabled = false;

            kovaSound.Play();

            GetComponent<Animator>().Play("state2");
            kova.gameObject.SetActive(false);
        });

        GetComponent<ShakeDetector>().onShake.AddListener(() => 
        {
            if (state == 2)
            {
                state = 3;
                silkelenmeSound.Play();
                GetComponent<Animator>().Play("state4");
            }
        });
    }

    public void State2End()
    {
        kova.gameObject.SetActive(true);
        kova.GetComponent<Image>().sprite = kovaEmpty;
        state = 2;
    }

    public void PlayState4()
    {
        state = 4;
        GetComponent<Animator>().enabled = false;
        dog3.SetActive(false);
        dog4.SetActive(true);

        this.WaitAndDo(1, () =>
        {
            Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
        });
    }

    public void PlayDamlaSound()
    {
        damlaSound.Play();
    }
}
