/*
 * Lets two fingers pinch-scale the items panel between 0.3 and 1, while tapping socks is the
 * correct answer.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level50 : MonoBehaviour {
    public RectTransform items;
    public Button socks;

    private float scaleMin = .3f;
    private float scaleMax = 1f;
    private float initialFingersDistance;
    private Vector3 initialScale;

    private void Start() {
        socks.onClick.AddListener(() => {
            socks.interactable = false;
            Instantiate(GameManager.instance.correctPrefab, socks.transform.position, Quaternion.identity, socks.transform).WinOnDestroyed();
        });
    }
    private void Update() {
        if (Input.touches.Length == 2) {
            var a = Input.touches[0];
            var b = Input.touches[1];

            // A finger touching down resets the baseline distance and scale, so each pinch scales
            // relative to where it started.
            if (a.phase == TouchPhase.Began || b.phase == TouchPhase.Began) {
                initialFingersDistance = Vector2.Distance(a.position, b.position);
                initialScale = items.localScale; 
            } else if (a.phase == TouchPhase.Moved || b.phase == TouchPhase.Moved) {
                // Ratio of the current finger distance to the starting one. Going from 200 to 300
                // pixels gives 1.5, so a starting scale of 0.5 becomes 0.75; reaching 400 gives
                // 1.0, the clamp ceiling. z keeps its starting value.
                var scale = Vector2.Distance(a.position, b.position) / initialFingersDistance;
                items.localScale = new Vector3(Mathf.Clamp(initialScale.x*scale, scaleMin, scaleMax), Mathf.Clamp(initialScale.y*scale, scaleMin, scaleMax), initialScale.z);
            }
        }    
    }
}
