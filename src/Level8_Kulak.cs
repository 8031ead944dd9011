/*
 * Pins this part's first child sprite to a trigger tagged Level8_KulakPos while overlapping it,
 * and reports entering and leaving to Level8. When a drag ends while snapped, the object moves
 * onto the sprite and the sprite recenters, so the part stays put.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Level8_Kulak : MonoBehaviour
{
    Transform sprite, snapped;
    DraggableItemV2 draggable;

    private void Awake()
    {
        sprite = transform.GetChild(0);
        draggable = GetComponent<DraggableItemV2>();
        draggable.DragEndedEvent.AddListener(() => {
            if (snapped != null)
            {
                transform.position = sprite.position;
                sprite.localPosition = Vector3.zero;
            }
        });
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Level8_KulakPos"))
        {
            snapped = collision.transform;
            Level8.instance.SetKulakSnapped(true);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Level8_KulakPos"))
        {
            snapped = null;
            // Recenters the sprite so it follows the dragged object again.
            sprite.localPosition = Vector3.zero;
            Level8.instance.SetKulakSnapped(false);
        }
    }

    private void LateUpdate()
    {
        if (snapped != null)
            sprite.position = snapped.position;
    }
}
