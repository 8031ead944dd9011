/*
 * Drags this object with the mouse, keeping the grabbed point under the cursor, and fires events
 * when a drag starts and ends.
 */
using UnityEngine;
using UnityEngine.Events;

public class DraggableTrigger : MonoBehaviour
{
    public UnityEvent DragStartedEvent = new UnityEvent();
    public UnityEvent DragEndedEvent = new UnityEvent();
    private Camera cam;
    private Vector3 offset = Vector3.zero;

    private void Start() {
        cam = Camera.main;
    }


    private void OnMouseDown()
    {
        DragStartedEvent?.Invoke();
        // Stores the gap between the object and the cursor, so OnMouseDrag moves the object
        // without snapping its position to the cursor.
        offset = transform.position - cam.ScreenToWorldPoint(Input.mousePosition);
    }


    private void OnMouseDrag()
    {
        transform.position = offset + cam.ScreenToWorldPoint(Input.mousePosition);
    }

    private void OnMouseUp()
    {
        DragEndedEvent?.Invoke();
    }

}
