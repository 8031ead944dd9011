/*
 * A hidden draggable handle controls a visible button and the music volume. Each LateUpdate takes
 * the handle's y position and runs it through Map and MapInverse with the listed ranges to place
 * the visible button and set the volume. If the handle is released before reaching the goal, it
 * snaps back to its start. Once its y reaches -90, the music is muted, item sets are swapped and
 * the level is won.
 */
using UnityEngine;

public class Level389 : LevelBase
{
    public AudioSource music;
    public GameObject[] items1;
    public GameObject[] items2;
    public RectTransform button;
    public RectTransform hiddenButton;

    void Start()
    {
        hiddenButton.GetComponent<DraggableItemV2>().DragEndedEvent.AddListener(() =>
        {
            if (over)
            {
                return;
            }
            
            // Snapping back to (-145, -270) means the handle has to be dragged 180 units up in a
            // single drag to reach the -90 goal.
            hiddenButton.anchoredPosition = new Vector2(-145, -270);
        });
    }

    void LateUpdate()
    {
        if (over)
        {
            return;
        }
        
        // Both inputs use the same range, -470 to -270, for the handle's y, so the visible
        // button's y and the music volume are taken from the same handle position.
        var y = hiddenButton.anchoredPosition.y.Map(-470, -270, -330, -270);
        var x = y.MapInverse(-330, -270, -145, -117);
        
        button.anchoredPosition = new Vector2(x, y);
        music.volume = hiddenButton.anchoredPosition.y.Map(-470, -270, 0, 1);

        // Setting over and disabling the drag stop LateUpdate and the drag-end reset from acting
        // again after the win.
        if (hiddenButton.anchoredPosition.y >= -90)
        {
            hiddenButton.GetComponent<DraggableItemV2>().enabled = false;
            music.mute = true;
            over = true;
            foreach (var item in items1)
            {
                item.SetActive(false);
            }
            foreach (var item in items2)
            {
                item.SetActive(true);
            }
            
            Win(null, 1.5f);
        }
    }
}
