/*
 * Drives a slider level by polling ok's anchored position each frame. Past -450 on x the win
 * prefab spawns once, and past 310 the handle is cloned back at its start and the old one
 * destroyed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Level10 : MonoBehaviour
{
    public AudioClip slideSound;
    public RectTransform ok;

    public AutoDestroySelf correctPrefab;

private Vector2 startPos = Vector2.zero;
    private bool gameOver;

    // Start is called before the first frame update
    void Start()
    {
        // Stored as a world position, which is also where the clone is placed.
        startPos = ok.position;
    }

    // Update is called once per frame
    void Update()
    {
        // Keeps the win prefab from spawning again on later frames.
        if (gameOver) return;
        
        if (ok.anchoredPosition.x < -450f)
        {
            gameOver = true;
            Instantiate(correctPrefab, transform.position, Quaternion.identity, transform).WinOnDestroyed();
        }
        else if (ok.anchoredPosition.x > 310)
        {
            AudioManager.instance.Play(slideSound);
            var draggableItem = Instantiate(ok, startPos, Quaternion.identity, transform);
            
            Destroy(ok.gameObject);
            // The clone is told its pointer was released and ok is switched to it, so later frames
            // read the new handle.
            draggableItem.GetComponent<DraggableItemV2>().OnPointerUp(null);
            ok = draggableItem;
        }
    }
}
