using UnityEngine;

public class Level367 : LevelBase
{
    public AudioClip birlesAudio;
    public GameObject item1;
    public GameObject item2;
    public SwipeableItemV2 SwipeableItemV2;

	void Start () 
	{
        SwipeableItemV2.onSwiped.AddListenerOnce(()=>{
            birlesAudio.Play();
            item1.ReplaceWith(item2);
            Win();
        });
	}
}
