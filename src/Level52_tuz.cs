/*
 * A draggable object that hides its shadow once dragged. On reaching a Player-tagged trigger, it
 * enables tuzAkan and deactivates itself.
 */
using UnityEngine;

public class Level52_tuz : MonoBehaviour {
    public GameObject tuzAkan;
    public GameObject shadow;

    private void Start() {
        GetComponent<DraggableItemV2>().DragStartedEvent.AddListener(() => {
            shadow.SetActive(false);
        });
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.CompareTag("Player")) {
            tuzAkan.SetActive(true);
            gameObject.SetActive(false);
        }
    }
}
