/*
 * Lets the dragged truck be pinch-scaled, and wins the first time it enters any trigger.
 */
using UnityEngine;


public class Level30_truck : MonoBehaviour
{

    DraggableItemV2 DraggableItemV2;

    float scaleMin = 0.4f;
    float scaleMax = 1.5f;

    float initialFingersDistance;
    Vector3 initialScale;
    void Start()
    {
        DraggableItemV2 = GetComponent<DraggableItemV2>();

    }

    bool over;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (over)
            return;

        over = true;
        // Spawns the correct prefab at the truck's position under the truck's parent.
        Instantiate(GameManager.instance.correctPrefab, transform.position, Quaternion.identity, transform.parent).WinOnDestroyed();
    }
    void Update()
    {
        if (DraggableItemV2.dragging && Input.touches.Length == 2)
        {
            Touch touchZero = Input.touches[0];
            Touch touchOne = Input.touches[1];

            // A newly placed finger restarts the pinch from the current finger spread and the
            // current scale.
            if (touchZero.phase == TouchPhase.Began || touchOne.phase == TouchPhase.Began)
            {
                initialFingersDistance = Vector2.Distance(touchZero.position, touchOne.position);
                initialScale = transform.localScale;
            }
            else if (touchZero.phase == TouchPhase.Moved || touchOne.phase == TouchPhase.Moved)
            {
                // Scale equals the start scale times the current spread divided by the start
                // spread, clamped to 0.4–1.5 on x and y. With a start scale of 1 and fingers 200
                // apart, a spread of 300 gives 1.5, 100 gives 0.5, and 400 still gives 1.5.
                var factor = Vector2.Distance(touchZero.position, touchOne.position) / initialFingersDistance;
                transform.localScale = new Vector3(
                    Mathf.Clamp(initialScale.x * factor, scaleMin, scaleMax),
                    Mathf.Clamp(initialScale.y * factor, scaleMin, scaleMax),
                    initialScale.z
                    );
            }
        }
    }
}
