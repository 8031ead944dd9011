/*
 * Turns a leftward drag into a one-time slide of the cats panel, and treats cat4 as the only
 * correct pick among four buttons. Update tracks the pointer x in viewport units from press to
 * release. Once the pointer has moved left past the threshold, the slide tween starts and slided
 * stops all further swipe checks. Start must run first, since it caches the camera, the slide
 * distance and the threshold.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Level44 : MonoBehaviour {
    public AudioClip swipeSound;
    public RectTransform cat2T;
    public RectTransform cats;
    public Button cat1;
    public Button cat2;
    public Button cat3;
    public Button cat4;

    private bool slided;
    private Camera cam;
    /// <summary>
    /// Null while no press is being tracked. It is reset on release, so each swipe must begin with
    /// a fresh press.
    /// </summary>
    private float? startX;
    private float slideAmount;
    private float threshold;
    private RectTransform rt;

    void Start() {
        cam = Camera.main;

        cat1.onClick.AddListener(() => {
            Instantiate(GameManager.instance.wrongPrefab, cat1.transform.position, Quaternion.identity, transform);
        });
        cat2.onClick.AddListener(() => {
            Instantiate(GameManager.instance.wrongPrefab, cat2.transform.position, Quaternion.identity, transform);
        });
        cat3.onClick.AddListener(() => {
            Instantiate(GameManager.instance.wrongPrefab, cat3.transform.position, Quaternion.identity, transform);
        });
        cat4.onClick.AddListener(() => {
            // Disabling cat4 keeps repeated taps from spawning more correct markers.
            cat4.interactable = false;
            Instantiate(GameManager.instance.correctPrefab, cat4.transform.position, Quaternion.identity, transform).WinOnDestroyed();
        });

        rt = GetComponent<RectTransform>();

        // The slide distance equals this object's own rect width, so the panel moves by one full
        // width.
        slideAmount = rt.rect.width;
        // Viewport x runs from 0 to 1, so 0.2 is a fifth of the screen width: a press at 0.7 fires
        // once the pointer goes below 0.5.
        threshold = .2f;
    }

    void Update() {
        if (slided) return;

        if (Input.GetMouseButtonDown(0))
            startX = cam.ScreenToViewportPoint(Input.mousePosition).x;

        if (startX != null && Input.GetMouseButton(0)) {
            float curX = cam.ScreenToViewportPoint(Input.mousePosition).x;
            if (curX < startX - threshold) {
                AudioManager.instance.Play(swipeSound);
                slided = true;
                // SetRelative makes the target an offset from the current anchored position rather
                // than an absolute point.
                cats.DOAnchorPos(Vector2.left*slideAmount, 1, false).SetRelative();
            }
        }

        if (Input.GetMouseButtonUp(0))
            startX = null;
    }
}
