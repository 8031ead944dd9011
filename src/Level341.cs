/*
 * Only a collider named trig touching the clock rings the alarm, swaps kid1 for kid2 and wins
 * after 1.5 seconds.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class Level341 : LevelBase
{
    public AudioClip alarmAudio;
    public GameObject kid1,kid2;
    public TriggerEmitter clock;
    void Start()
    {
        clock.OnTriggerEnter2d.AddListener((coll)=> 
        {
            if(coll.name == "trig")
            {
                alarmAudio.Play();
                clock.enabled = false;
                kid1.ReplaceWith(kid2);
                Win(timerVal: 1.5f);
            }
        });
    }
}
