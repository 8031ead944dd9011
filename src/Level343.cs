/*
 * Wins after the item stays away from the cat for timerMax seconds in a row.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class Level343 : LevelBase
{
    public AudioClip meowAudio;
    public float timerMax = 1.5f;
    public TriggerEmitter item;
    /// <summary>
    /// Starts true, so the timer only runs after the item first leaves the cat.
    /// </summary>
    public bool isTouching = true;
    public float timer;
    void Start()
    {
        item.OnTriggerExit2d.AddListener((coll)=> 
        {
            if(coll.name == "cat")
            {
                isTouching = false;
            }
        });
        item.OnTriggerEnter2d.AddListener((coll)=> 
        {
            if(coll.name == "cat")
            {
                isTouching = true;
                // Re-entering resets the count, so separation must be continuous; one second
                // apart, then a touch, starts the 1.5 seconds over.
                timer = 0;
            }
        });
    }
    void Update()
    {
        if(over) return;
        if(!isTouching)
        {
            timer += Time.deltaTime;
            if(timer >= timerMax)
            {
                meowAudio.Play();
                over = true;
                Win(timerVal: 0.5f);
            }
        }
    }
}
