/*
 * A swipe on girl1 plays a sound, replaces her with girl2 and wins after 1.5 seconds.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class Level342 : LevelBase
{
    public AudioClip swoshAudio;
    public SwipeableItem girl1;
    public GameObject girl2;
    void Start()
    {
        girl1.onSwiped.AddListenerOnce(()=>
        {
            swoshAudio.Play();
            girl1.gameObject.ReplaceWith(girl2);
            Win(timerVal: 1.5f);
        });
    }
}
