/*
 * Counts how many times cola crosses two height thresholds and explodes after six crossings.
 * LateUpdate tracks the crossings, Update clears the count every three seconds, and the
 * explosion's callback swaps items1 for items2 and wins.
 */
using UnityEngine;

public class Level363 : LevelBase
{
    public AudioClip expAudio;
    public AudioClip sallaAudio;
    public AudioClip aglamaAudio;
    public GameObject[] items1;
    public ExplosionFX exp;
    public GameObject[] items2;
    public RectTransform cola;
    public int count;
    public bool wasUp = true;
    public float timer;
	void Start () 
    {
        aglamaAudio.Play();
	}
	void Update () 
    {
        if (over)
            return;
        // The timer runs in fixed three-second windows rather than a sliding one, so all six
        // crossings must fall between two resets.
        timer +=Time.deltaTime;
        if (timer > 3)
        {
            timer = 0;
            count = 0;
        }
	}
    void LateUpdate()
    {
        // x is rewritten from y every frame, even after the level is over, so cola keeps following
        // the Map curve.
        cola.anchoredPosition = new Vector2(cola.anchoredPosition.y.Map(-71f, -37.8f, 45.9f, 16.6f),cola.anchoredPosition.y);
        if (over)
            return;
        // wasUp alternates the two lines: a crossing below -72 counts only if the last counted one
        // was above -42, so hovering near one line cannot add repeated counts.
        if (wasUp && cola.anchoredPosition.y < -72f)
        {
            sallaAudio.Play();
            count++;
            if (count >= 6)
            {
                over = true;
                expAudio.Play();
                exp.gameObject.SetActive(true);
                exp.OnExploded.AddListenerOnce(()=>{
                    foreach (var item in items1)
                        item.SetActive(false);
                    foreach (var item in items2)
                        item.SetActive(true);
                    Win();
                });
            }
            wasUp = false;
        }
        else if (!wasUp && cola.anchoredPosition.y > -42f)
        {
            sallaAudio.Play();
            count++;
            if (count >= 6)
            {
                over = true;
                expAudio.Play();
                exp.gameObject.SetActive(true);
                exp.OnExploded.AddListenerOnce(()=>{
                    foreach (var item in items1)
                        item.SetActive(false);
                    foreach (var item in items2)
                        item.SetActive(true);
                    Win();
                });
            }
            wasUp = true;
        }
    }
}
