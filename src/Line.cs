/*
 * Each frame, stretches a UI rect from a start point to an end point, following the target
 * transforms when they are set. Init must run first to supply the RectTransform and the canvas.
 */
using UnityEngine;

public class Line : MonoBehaviour {
    public Transform startTarget;
    public Transform endTarget;

    Vector2 startPos = Vector2.zero;
    Vector2 endPos = Vector2.zero;

    RectTransform canvas;
    RectTransform rt;

    public Line Init(RectTransform canvas) {
        rt = GetComponent<RectTransform>();
        this.canvas = canvas;
        return this;
    }

    /// <summary>
    /// Has an effect only while endTarget is null; otherwise LateUpdate overwrites endPos.
    /// </summary>
    public void SetEndPosToMouse() {
        endPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }
    void LateUpdate() {
        if (startTarget != null) {
            startPos = startTarget.position;
        } 
        if (endTarget != null) {
            endPos = endTarget.position;
        }
        
        //handle line rotation
        transform.position = startPos;
        // Width is the world distance in canvas units: with a canvas scale of 0.01, a gap of 3
        // units gives a width of 300.
        float dis = (WorldToCanvasPos(endPos) - WorldToCanvasPos(startPos)).magnitude;
        rt.sizeDelta = new Vector2(dis, rt.sizeDelta.y);
        transform.right = endPos - startPos;
    }

    Vector2 WorldToCanvasPos(Vector2 worldPos) {
        return worldPos / canvas.localScale.x;
    }
    private void OnDrawGizmos() {
        Gizmos.DrawWireSphere(endPos, 10f);
    }
}
