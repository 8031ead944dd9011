/*
 * A draggable UI item that, on touching a Player-tagged collider, stops dragging and spawns a
 * win-triggering icon under lv11, while an Enemy-tagged collider makes it play a sound and jump
 * back to its start position.
 */
using UnityEngine;

public class Level11_Cookie : MonoBehaviour
{
    public AudioClip telSound;

    public AutoDestroySelf correctIcon;

    public Transform lv11;

    private RectTransform rt;

    private Vector2 startPos = Vector2.zero;

    private void Start()
    {
        rt = GetComponent<RectTransform>();
        // The z value is dropped here, so the reset below puts the item at z 0.
        startPos = transform.position;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            GetComponent<DraggableItemV2>().enabled = false;
            Instantiate(correctIcon, lv11.transform.position, Quaternion.identity, lv11.transform).WinOnDestroyed();
        }
        else if (collision.CompareTag("Enemy"))
        {
            AudioManager.instance.Play(telSound);
            transform.position = startPos;
            GetComponent<DraggableItemV2>().OnPointerUp(null);
        }
    }

    private void LateUpdate()
    {
        // Each frame x is kept between -400 and 400 and y at -40 or above, so a drag to (520, -90)
        // ends at (400, -40).
        rt.anchoredPosition = new Vector2(Mathf.Clamp(rt.anchoredPosition.x, -400f, 400f), Mathf.Max(rt.anchoredPosition.y, -40f));
    }
}
