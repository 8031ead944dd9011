/*
 * Swiping the item once plays the sound, replaces item1 with item2 and wins the level.
 */
using UnityEngine;

public class Level367 : LevelBase
{
    public AudioClip birlesAudio;
    public GameObject item1;
    public GameObject item2;
    public SwipeableItem SwipeableItem;

	void Start () 
	{
        SwipeableItem.onSwiped.AddListenerOnce(()=>{
            birlesAudio.Play();
            item1.ReplaceWith(item2);
            Win();
        });
	}
}
