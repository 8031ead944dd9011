/*
 * A draggable object that springs back to its start position when dropped. Each non-Enemy trigger
 * contact lowers count after a second, and at zero the heat object hides. Touching Enemy before
 * then only shows the angry sprite and sound; touching it afterwards shows the smiling one and
 * wins.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Level52_soup : MonoBehaviour {
    public Image timmy;
    public Sprite angry;
    public Sprite smiling;
    public GameObject heat;
    public AudioClip angryAudio;
    public AudioClip smilingAudio;

    private bool over;
    private AudioSource audioSource;

    void Start() {
        audioSource = GetComponent<AudioSource>();

        RectTransform rt = GetComponent<RectTransform>();
        Vector2 startPos = rt.anchoredPosition;
        // Dragging kills the return tween, found by the rt id set below, so a grab during the
        // return doesn't fight the pointer.
        GetComponent<DraggableItemV2>().DragStartedEvent.AddListener(() => { DOTween.Kill(rt); });
        GetComponent<DraggableItemV2>().DragEndedEvent.AddListener(() => {
            rt.DOAnchorPos(startPos, .5f).SetId(rt);
        });
    }

    /// <summary>
    /// Two delayed decrements bring it to 0. Further contacts push it negative, which still counts
    /// as done because the check is count &gt; 0.
    /// </summary>
    int count = 2;

    private void OnTriggerEnter2D(Collider2D collision) {
        if (over) return;
        
        if (collision.CompareTag("Enemy")) {
            if (count > 0) {
                audioSource.Stop();
                audioSource.clip = angryAudio;
                audioSource.Play();
                timmy.sprite = angry;
                return;
            }

            audioSource.Stop();
            audioSource.clip = smilingAudio;
            audioSource.Play();
            over = true;
            timmy.sprite = smiling;
            // Ends the current drag from code, passing no pointer event data.
            GetComponent<DraggableItemV2>().OnPointerUp(null);
            this.WaitAndDo(1, () => {
                Instantiate(GameManager.instance.correctPrefab, transform.parent, false).WinOnDestroyed();
            });
        } else {
            this.WaitAndDo(1, () => {
                count--;
                if (count == 0) heat.SetActive(false);
            });
        }
    }
}
