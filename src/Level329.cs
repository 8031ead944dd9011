/*
 * While the un object's trigger overlaps the floor, it shows its second state, repeats a sound
 * every second and advances a timer that fades the floor in. Leaving the floor restores the first
 * state and stops the sound, but the timer is not reset. When the timer reaches timerMax, the
 * sound stops, the state reverts, the feet fade in one after another and the win is scheduled 4
 * seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Level329 : MonoBehaviour
{
    Coroutine UnAudioCor;
    public float timerMax=3;
    public AudioClip unAudio;
    public TriggerEmitter un;
    public GameObject un1;
    public GameObject un2;
    public Image floor;
    public Image[] feet;
    public float timer;
    public bool over;
    public bool isTouching;

    void Start()
    {
        un.OnTriggerEnter2d.AddListener((Collider2D coll) =>
        {
            if (over)
            {
                return;
            }
            if (coll.name == "floor")
            {
                isTouching = true;
                un1.ReplaceWith(un2);

                // The handle is kept so that exit and the win can stop the looping sound.
                UnAudioCor = StartCoroutine(RepeatUnAudio());
            }
        });
        un.OnTriggerExit2d.AddListener((Collider2D coll) =>
        {
            if (over)
            {
                return;
            }

            if (coll.name == "floor")
            {
                isTouching = false;
                un2.ReplaceWith(un1);
                if (UnAudioCor != null)
                {
                    StopCoroutine(UnAudioCor);
                }
            }
        });
    }

    // Update is called once per frame
    void Update()
    {
        if (over)
        {
            return;
        }
        if (isTouching)
        {
            timer += Time.deltaTime;
            // Alpha is the fraction of timerMax reached; for example, 1.5 of 3 seconds gives 0.5.
            // Contact time accumulates across separate touches.
            floor.color = new Color(1, 1, 1, timer / timerMax);
            if (timer >= timerMax)
            {
                if (UnAudioCor != null)
                {
                    StopCoroutine(UnAudioCor);
                }
                over = true;
                un2.ReplaceWith(un1);
                for (int i = 0; i < feet.Length; i++)
                {
                    // Each foot starts fading 0.5 seconds after the previous one, so the third
                    // begins at 1 second.
                    feet[i].DOColor(new Color(1, 1, 1, 1), 0.5f).SetDelay(i*0.5f);
                }
                GameManager.WinGame(transform, 4);
            }
        }

    }
    IEnumerator RepeatUnAudio()
    {
        // Loops until StopCoroutine ends it.
        while (true)
        {
            unAudio.Play();
            yield return new WaitForSeconds(1);
        }
    }
}
