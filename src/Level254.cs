/*
 * Two draggable number tiles snap back to their starting spots whenever they are released, until
 * the tile five touches any trigger. Then both tiles are locked and swap places with 1-second
 * moves. Once the swap finishes, the kid turns happy and the win prefab appears a second later.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level254 : MonoBehaviour
{
    public AudioClip happySound;
    public Image kid;
    public Sprite kidHappySprite;
    public DraggableItemV2 five;
    public DraggableItemV2 three;

    /// <summary>
    /// Captured in Start, these are both the snap-back targets and the swap destinations.
    /// </summary>
    Vector2 fivePos = Vector2.zero;
    Vector2 threePos = Vector2.zero;
    bool over;

    void Start()
    {
        fivePos = five.transform.position;
        threePos = three.transform.position;

        five.GetComponent<TriggerEmitter>().OnTriggerEnter2d.AddListener((Collider2D coll) =>
        {
            over = true;
            three.dragging = five.dragging = false;
            three.enabled = five.enabled = false;

            // Each tile moves to the other tile's start position, not to its current position.
            five.transform.DOMove(threePos, 1f);
            three.transform.DOMove(fivePos, 1f).OnComplete(() =>
            {
                happySound.Play();
                kid.sprite = kidHappySprite;
                this.WaitAndDo(1f, () => Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed());
            });
        });

        three.DragStartedEvent.AddListener(() =>
        {
            // Stops the snap-back tween, which is tagged with this item on drag end, so it cannot
            // pull the tile while it is being dragged.
            DOTween.Kill(three);
        });

        three.DragEndedEvent.AddListener(() =>
        {
            // After the swap, dropping a tile must not start a return tween that would undo the
            // swap.
            if (over) { return; }
            three.transform.DOMove(threePos, 1f).SetId(three);
        });

        five.DragStartedEvent.AddListener(() =>
        {
            DOTween.Kill(five);
        });

        five.DragEndedEvent.AddListener(() =>
        {
            if (over) { return; }
            five.transform.DOMove(fivePos, 1f).SetId(five);
        });
    }
}
