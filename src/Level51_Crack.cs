/*
 * Disables coll only while this button is held down and re-enables it on release.
 */
using UnityEngine;

public class Level51_Crack : MonoBehaviour {
    public BoxCollider2D coll;

    private void Start() {
        ButtonExtended btn = GetComponent<ButtonExtended>();
        btn.onPress.AddListener(() => {
            coll.enabled = false;
        });
        btn.onRelease.AddListener(() => {
            coll.enabled = true;
        });
    }
}
