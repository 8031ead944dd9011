/*
 * Swiping either item ends the level the same way: the sleep audio stops, music starts, both swipe
 * items and items1 are hidden, items2 is shown and the level is won.
 */
using UnityEngine;
using DG.Tweening;
public class Level362 : LevelBase
{
    public AudioSource music;
    public AudioSource sleepAudio;
    public SwipeableItem swipe1;
    public SwipeableItem swipe2;
    public GameObject[] items1;
    public GameObject[] items2;

	void Start () 
    {
        swipe1.onSwiped.AddListenerOnce(()=>{
            sleepAudio.Stop();
            AudioManager.PlaySnap();
            music.Play();
            // Both callbacks hide both swipe objects, so after one swipe the other object is no
            // longer active in the scene.
            swipe1.gameObject.SetActive(false);
            swipe2.gameObject.SetActive(false);
            foreach (var item in items1)
                item.SetActive(false);
            foreach (var item in items2)
                item.SetActive(true);
            Win();
        });
        swipe2.onSwiped.AddListenerOnce(()=>{
            sleepAudio.Stop();
            AudioManager.PlaySnap();
            music.Play();
            swipe1.gameObject.SetActive(false);
            swipe2.gameObject.SetActive(false);
            foreach (var item in items1)
                item.SetActive(false);
            foreach (var item in items2)
                item.SetActive(true);
            Win();
        });
	}
}
