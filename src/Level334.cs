/*
 * Moves sick toward sickTarget whenever it is not being dragged; if it gets within 20 units, the
 * wrong prefab is shown and the scene resets. Every trigger entry on sick after the first hides
 * it, closes the door and lets the door be dragged. Two seconds later the level is won if the door
 * sits more than doorMinDist from its start; otherwise the door reopens and sick returns to its
 * start.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level334 : MonoBehaviour
{
    public AudioClip doorAudio;
    public Image door;
    public Sprite doorOpenSprite, doorCloseSprite;
    public TriggerEmitter sick;
    public RectTransform sickTarget;
    public float sickSpeed = 100f;
    float doorMinDist = 50f;
    RectTransform sickRT;
    DraggableItemV2 sickDI;
    Vector2 doorStartPos, sickStartPos;
    bool isDoorRemoved, over, firstTouch;
    void Start()
    {
        doorStartPos = door.rectTransform.anchoredPosition;
        sickRT = sick.GetComponent<RectTransform>();
        sickStartPos = sickRT.anchoredPosition;
        sickDI = sick.GetComponent<DraggableItemV2>();
        sick.OnTriggerEnter2d.AddListener((Collider2D coll) =>
        {
            // The first trigger entry only sets firstTouch; every later one runs the sequence
            // below.
            if (!firstTouch) { firstTouch = true; return; }
            door.GetComponent<BoxCollider2D>().enabled = false;
            sickDI.Disable();
            AudioManager.PlaySnap();
            sick.gameObject.SetActive(false);
            door.GetComponent<DraggableItemV2>().Enable();
            door.sprite = doorCloseSprite;
            this.WaitAndDo(2f, () =>
            {
                if (isDoorRemoved)
                {
                    GameManager.WinGame(transform, 1f);
                }
                else
                {
                    door.GetComponent<DraggableItemV2>().Disable();
                    door.sprite = doorOpenSprite;
                    sickRT.anchoredPosition = sickStartPos;
                    sickDI.Enable();
                    sick.gameObject.SetActive(true);
                    sick.GetComponent<AudioSource>().Play();
                    ExtensionMethods.Play(doorAudio);
                }
            });
        });
        sickDI.DragStartedEvent.AddListener(() =>
        {
            // The door collider, which is turned off during the closed phase, comes back each time
            // a drag of sick begins.
            door.GetComponent<BoxCollider2D>().enabled = true;
        });
    }

    private void Update()
    {
        if (over) return;
        float dist = Vector2.Distance(door.rectTransform.anchoredPosition, doorStartPos);
        // This is recomputed every frame, so the two-second check reads where the door is at that
        // moment; a door 60 units away with doorMinDist at 50 counts as removed.
        isDoorRemoved = dist > doorMinDist;
        if (!sickDI.dragging && sick.gameObject.activeSelf)
            sickRT.anchoredPosition += (sickTarget.anchoredPosition - sickRT.anchoredPosition).normalized * sickSpeed * Time.deltaTime;
        if (Vector2.Distance(sickTarget.anchoredPosition, sickRT.anchoredPosition) < 20)
        {
            over = true;
            Instantiate(GameManager.instance.wrongPrefab, transform).OnDestroyed(() =>
            {
                over = false;
                door.sprite = doorOpenSprite;
                sickRT.anchoredPosition = sickStartPos;
                sick.gameObject.SetActive(true);
                sick.GetComponent<AudioSource>().Play();
                door.rectTransform.anchoredPosition = doorStartPos;
            });
        }
    }
}
