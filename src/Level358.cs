/*
 * A single shake decides the level: if btn is held during the shake, the bottle turns purple and
 * the level is won; otherwise the bottle vanishes, the splash objects appear and Res is called.
 */
using UnityEngine;

public class Level358 : LevelBase
{
    public AudioClip shakeAudio;
    public AudioClip splashAudio;
    public GameObject bottle;
    public GameObject bottlePurple;
    public GameObject[] splash;
    public ButtonExtended btn;

    void Start()
    {
        GetComponent<ShakeDetector>().onShake.AddListenerOnce(()=>{
            if (btn.isPressing)
            {
                shakeAudio.Play();
                bottle.gameObject.ReplaceWith(bottlePurple);
                Win();
            }
            else
            {
                splashAudio.Play();
                bottle.gameObject.SetActive(false);
                foreach(var v in splash)
                    v.SetActive(true);
                Res();
            }
        });
    }
}
