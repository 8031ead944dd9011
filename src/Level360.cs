/*
 * Holding btn for timerMax seconds without letting go wins. Pressing hides fx and pauses AS;
 * releasing shows fx, resets the timer and resumes AS unless the level is over.
 */
using UnityEngine;

public class Level360 : LevelBase
{
    public float timerMax = 3;
    public ButtonExtended btn;
    public GameObject fx;
    public float timer;
    public GameObject item1;
    public GameObject item2;
    public AudioSource AS;
	void Start () 
    {
        btn.onPress.AddListener(()=>{
            fx.SetActive(false);
            AS.Pause();
        });
        btn.onRelease.AddListener(()=>{
            fx.SetActive(true);
            timer = 0;
            if (!over)
                AS.Play();
        });
	}
	void Update () 
    {
        if (over)
            return;
        if (btn.isPressing)
        {
            // Time accumulates only while the button is held, so with timerMax 3, three unbroken
            // seconds are needed.
            timer+=Time.deltaTime;
            if (timer >= timerMax)
            {
                over = true;
                item1.ReplaceWith(item2);
                Win();
            }
        }
	}
}
