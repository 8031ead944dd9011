/*
 * Rotates a UI element about z as a touch drags around it. On press, ButtonExtended's onPress
 * records the vector from the anchored position to the touch in canvas space; while pressed,
 * Update adds the signed angle between the last and current vectors, optionally clamps, and
 * applies it.
 */
using UnityEngine;

public class RotateableItem : MonoBehaviour
{
    public float angle { get; private set; }
    private Vector2 dragStartVec = Vector2.zero;

    [Header("Attributes")]
    public bool clampAngle;
    [Tooltip("Between 0-360")]
    public float angleMin;
    [Tooltip("Between 0-360")]
    public float angleMax;

    //Private
    private ButtonExtended btn;
    private RectTransform canvas;
    private RectTransform rt;

    Vector2 mousePosCanvas
    {
        get
        {
            return Input.GetTouch(0).position.ScreenToCanvasPoint(canvas);
        }
    }

    void Start()
    {
        rt = GetComponent<RectTransform>();
        // Needs a GameObject named Canvas to convert touch positions.
        canvas = GameObject.Find("Canvas").GetComponent<RectTransform>();
        btn = GetComponent<ButtonExtended>();
        angle = transform.localRotation.eulerAngles.z;

        btn.onPress.AddListener(() =>
        {
            dragStartVec = mousePosCanvas - rt.anchoredPosition;
            angle = transform.localRotation.eulerAngles.z;
        });
    }

    /// <summary>
    /// Resyncs angle after the rotation was changed elsewhere.
    /// </summary>
    public void Init()
    {
        angle = transform.localRotation.eulerAngles.z;
    }

    void Update()
    {
        print(angle);
        if (btn.isPressing)
        {
            Vector2 currentVec = mousePosCanvas - rt.anchoredPosition;
            // e.g. from (100, 0) to (0, 100) adds +90 degrees; counter-clockwise is positive.
            float diff_angle = Vector2.SignedAngle(dragStartVec, currentVec);
            angle += diff_angle;

            if (clampAngle)
            {
                if (angleMin < 0)
                    angle = angle.ClampAngle_180();

                if (angle < angleMin)
                {
                    angle = angleMin;
                }
                else if (angle > angleMax)
                {
                    angle = angleMax;
                }
            }

            transform.localRotation = Quaternion.AngleAxis(angle, Vector3.forward);

            // Moves the reference so the next frame adds only new movement.
            dragStartVec = currentVec;
        }
    }

    /// <summary>
    /// Editor Reset adds a ButtonExtended when absent so Start finds one.
    /// </summary>
    void Reset()
    {
        btn = GetComponent<ButtonExtended>();
        if (btn == null)
        {
            btn = gameObject.AddComponent<ButtonExtended>();
        }
    }
}
