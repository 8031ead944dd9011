/*
 * Makes this button a four-way dial. Pressing records the pointer, and while held each frame the
 * angle from that point to the pointer snaps the rotation to 0, 90 or 270 degrees. Dragging past
 * ±135 degrees locks it at 180, stops further input and spawns the correct prefab in canvas a
 * second later to win.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Level70_9 : MonoBehaviour
{
    public Transform canvas;

    ButtonExtended btn;
    bool dragging;
    Vector2 dragStartPos = Vector2.zero;
    Camera cam;
    bool over;

    private void Start()
    {
        cam = Camera.main;
        btn = GetComponent<ButtonExtended>();
        btn.onPress.AddListener(() => {
            dragging = true;
            dragStartPos = Input.mousePosition;
        });
        btn.onRelease.AddListener(() => { });
        btn.onRelease.AddListener(() => { dragging = false; });
    }

    private void Update()
    {
        if (over)
            return;
        if (dragging)
        {
            // Measured counterclockwise from the right: dragging straight up gives 90, straight
            // down gives -90.
            float curAngle = Vector2.SignedAngle(Vector2.right, (Vector2)Input.mousePosition - dragStartPos);
            print(curAngle);
            transform.localRotation = Quaternion.Euler(0f, 0f, curAngle);
            // Boundary angles go to the first matching branch: 45 and -45 snap to 0, 135 snaps to
            // 90 and -135 snaps to 270.
            if (curAngle >= -45f && curAngle <= 45f)
                transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
            else if (curAngle >= 45f && curAngle <= 135f)
                transform.localRotation = Quaternion.Euler(0f, 0f, 90f);
            else if (curAngle >= -135f && curAngle <= -45f)
                transform.localRotation = Quaternion.Euler(0f, 0f, 270f);
            else if (curAngle > 135f || curAngle < -135f)
            {
                over = true;
                transform.localRotation = Quaternion.Euler(0f, 0f, 180f);
                this.WaitAndDo(1f, () => {
                    var correct = Instantiate(GameManager.instance.correctPrefab, canvas, false);
                    correct.WinOnDestroyed();
                });
            }
        }
    }
}
