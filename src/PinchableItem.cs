/*
 * Lets the player pinch to scale this object while a pointer is held on it; EventTrigger's pointer
 * down and up toggle isPressing, and Update reads the first two touches.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class PinchableItem : EventTrigger
{
    #region Attributes
    public float scaleMin = 0.4f;
    public float scaleMax = 1.5f;
    #endregion

    private bool isPressing;
    private float initialFingersDistance;
    private Vector3 initialScale;

    void Update()
    {
        if (isPressing && Input.touches.Length == 2)
        {
            Touch touchZero = Input.touches[0];
            Touch touchOne = Input.touches[1];

            // A finger landing records the starting distance and scale that later moves are
            // measured against.
            if (touchZero.phase == TouchPhase.Began ||
                touchOne.phase == TouchPhase.Began)
            {
                initialFingersDistance =
                    Vector2.Distance(touchZero.position, touchOne.position);
                initialScale = transform.localScale;
            }
            else if (touchZero.phase == TouchPhase.Moved ||
                     touchOne.phase == TouchPhase.Moved)
            {
                var currentFingersDistance =
                    Vector2.Distance(touchZero.position, touchOne.position);
                // e.g. fingers 200 px apart at start and 300 now give 1.5; an initial scale of 0.8
                // becomes 1.2, kept within scaleMin and scaleMax, with z unchanged.
                var scaleFactor = currentFingersDistance / initialFingersDistance;
                transform.localScale = new Vector3(
                    Mathf.Clamp(initialScale.x * scaleFactor, scaleMin, scaleMax),
                    Mathf.Clamp(initialScale.y * scaleFactor, scaleMin, scaleMax),
                    initialScale.z);
            }
        }
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        isPressing = true;
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        isPressing = false;
    }
}
