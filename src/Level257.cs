/*
 * The tissue plays its sound on the first drag only. When it enters any trigger, the cleaning and
 * smile sounds play, the woman turns happy and the win prefab appears after 1.5 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level257 : MonoBehaviour
{
    public AudioClip mendilSound;
    public AudioClip cleanSound;
    public AudioClip smileSound;
    public TriggerEmitter tissue;
    public Image woman;
    public Sprite womanHappy;

    /// <summary>
    /// Keeps mendilSound to a single play across all drags.
    /// </summary>
    bool isPlayed;

    void Start()
    {
        tissue.GetComponent<DraggableItemV2>().DragStartedEvent.AddListener(() =>
        {
            if (isPlayed == false)
            {
                isPlayed = true;
                mendilSound.Play();
            }
        });

        tissue.OnTriggerEnter2d.AddListener((Collider2D coll) =>
        {
            tissue.enabled = false;
            cleanSound.Play();
            smileSound.Play(0.4f);
            woman.sprite = womanHappy;
            this.WaitAndDo(1.5f, () => Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed());
        });
    }
}
