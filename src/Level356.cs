/*
 * Melts the ice once it has stayed in contact with the object named "sun" for timerMax seconds
 * without a break. Leaving contact resets the timer, and over stops further checks after the win.
 */
using UnityEngine;

public class Level356 : LevelBase
{
    public float timerMax = 2;
    public AudioClip meltAudio;
    public TriggerEmitter ice;
    public GameObject im1;
    public GameObject im2;
    public float timer;
    public bool touch;
    void Start()
    {
        ice.OnTriggerEnter2d.AddListener((coll)=>{
            if (coll.name == "sun")
            {
                touch = true;
            }
        });
        ice.OnTriggerExit2d.AddListener((coll)=>{
            if (coll.name == "sun")
            {
                touch = false;
                timer = 0;
            }
        });
    }
    void Update()
    {
        if (over)
            return;
        if (touch)
        {
            // With timerMax 2, two uninterrupted seconds of overlap are needed; a brief exit
            // restarts the count from zero.
            timer+= Time.deltaTime;
            if (timer >= timerMax)
            {
                over = true;
                im1.ReplaceWith(im2);
                meltAudio.Play();
                Win();
            }
        }
    }
}
