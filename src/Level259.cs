/*
 * An arrow waits at arrowPos and turns every frame to face aim, and the shoot button releases it.
 * If targetCollider overlaps anything at that moment, the arrow flies to just short of aim, the
 * target stops being draggable and the level is won. Otherwise the arrow flies off, and a second
 * later a new one spawns and the button is re-enabled.
 */
using DG.Tweening;
using UnityEngine;

public class Level259 : MonoBehaviour
{
    public AudioClip throwSound;
    public AudioClip placeSound;
    public float arrowSpeed = 300;
    public Collider2D targetCollider;
    public RectTransform aim;
    public RectTransform arrowPrefab;
    public RectTransform arrowPos;
    /// <summary>
    /// Only the arrow still being aimed. It is cleared on shooting so Update stops rotating it.
    /// </summary>
    RectTransform currentArrow;

    public ButtonExtended shootButton;

    bool over;

    void Start()
    {
        // Used to stop a hitting arrow one arrow width before aim.
        float arrowWidth = arrowPrefab.GetComponent<RectTransform>().sizeDelta.x;
        currentArrow = Instantiate(arrowPrefab, arrowPos.position, Quaternion.identity, transform);
        shootButton.onPress.AddListener(() => {
            shootButton.interactable = false;
            throwSound.Play();
            var thrown = currentArrow;
            currentArrow = null;
            if (DoesIntersect())
            {
                targetCollider.GetComponent<DraggableItemV2>().enabled = false;
                // Example: aim at (300,0), arrow at (0,0) and width 50 give direction (1,0) and
                // destination (250,0), reached at arrowSpeed units per second.
                thrown.DOAnchorPos(aim.anchoredPosition - ((aim.anchoredPosition - thrown.anchoredPosition).normalized) * arrowWidth, arrowSpeed).SetSpeedBased().SetEase(Ease.Linear).OnComplete(() => {
                    placeSound.Play();
                    this.WaitAndDo(1f, () => Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed());
                });
                return;
            }
            // SetRelative makes this a 5000-unit flight along the direction the arrow faced when
            // fired.
            thrown.DOMove(thrown.transform.right * 5000, arrowSpeed).SetSpeedBased().SetRelative().SetEase(Ease.Linear);

            this.WaitAndDo(1f, () => {
                if (over) { return; }
                currentArrow = Instantiate(arrowPrefab, arrowPos.position, Quaternion.identity, transform);
                shootButton.interactable = true;
            });
        });
    }

    private void Update()
    {
        if(currentArrow != null)
        {
            currentArrow.transform.right = aim.position - currentArrow.transform.position;
        }
    }

    bool DoesIntersect()
    {
        Collider2D[] contacts = new Collider2D[1];
        // A one-slot buffer is enough because only whether any overlap exists matters; layers are
        // ignored and triggers are included.
        return targetCollider.OverlapCollider(new ContactFilter2D() { useLayerMask = false, useTriggers = true }, contacts) > 0;
    }
}
