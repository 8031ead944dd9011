/*
 * A swipe on the kid plays the fall sound and enables the Animator; the parameterless public Win
 * wins after 1.5 seconds.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class Level344 : LevelBase
{
    public AudioClip fallAudio;
    public SwipeableItem kid;
    void Start()
    {
        kid.onSwiped.AddListenerOnce(()=> 
        {
            fallAudio.Play();
            GetComponent<Animator>().enabled = true;
        });
    }

    public void Win()
    {
        Win(timerVal: 1.5f);
    }
}
