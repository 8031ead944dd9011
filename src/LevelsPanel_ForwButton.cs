/*
 * Component with an empty Start and an empty Update, so it does nothing at runtime.
 */
using UnityEngine;

public class LevelsPanel_ForwButton : MonoBehaviour {
    private void Start() { }

    private void Update() { }
}
