/*
 * On any trigger contact, disables its own box collider so the handler fires once, then spawns the
 * correct marker under the parent.
 */
using UnityEngine;

public class Level55_Question : MonoBehaviour {
    private void OnTriggerEnter2D(Collider2D collision) {
        GetComponent<BoxCollider2D>().enabled = false;
        Instantiate(GameManager.instance.correctPrefab, transform.parent, false).WinOnDestroyed();
    }
}
