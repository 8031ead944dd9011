/*
 * Swiping the swipe object once plays a clip and replaces that object with item. The button wins
 * only after item has become active, and only once, because it then disables itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level375 : LevelBase
{
    private void Start()
    {
        swipe.onSwiped.AddListenerOnce(() =>
        {
            yirtAudio.Play();
            swipe.gameObject.ReplaceWith(item);
        });

        btn.onClick.AddListener(() =>
        {
            if (over)
            {
                return;
            }
            
            if (item.activeSelf)
            {
                btn.interactable = false;
                
                AudioManager.PlaySnap();
                btn.image.color = Color.white;
                
                Win();
            }
        });
    }

    public AudioClip yirtAudio;
    public SwipeableItem swipe;
    public GameObject item;
    public Button btn;
}
