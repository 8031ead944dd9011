/*
 * Runs a matchbox puzzle. Pressing the box records the pointer's viewport position. While the box
 * is held, Update opens it once the drag goes far enough in a left-pointing direction: the box is
 * hidden, the background changes and the match is shown. The match lights when it touches a
 * Player-tagged collider. A lit match touching an Enemy-tagged collider plays the Animator state
 * and a sound, then wins three seconds later. All sounds go through PlayOneShotSound.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level81_other : MonoBehaviour
{
    public AudioClip fareSound;
    public AudioClip kibritCakmaSound;
    public AudioClip kutuAcmaSound;
    public AudioClip topPatlamaSound;
    
    public TriggerEmitter kibrit;
    public Sprite kibritBurning;
    public ButtonExtended kibirtKutusu;
    public Image bg;
    public Sprite kibritKutusuOpen;

    Vector2 kibritKutusuStartVec = Vector2.zero;
    
    bool kibritKutusuHolding, over, isKibritBurning;
    /// <summary>
    /// Pointer offset from the press point in viewport units, where the screen spans 0 to 1 on each
    /// axis. It is recomputed on every read.
    /// </summary>
    Vector2 kibritKutusuVec => (Vector2)Camera.main.ScreenToViewportPoint(Input.mousePosition) - kibritKutusuStartVec;

    public Dictionary<string,AudioSource> sounds = new Dictionary<string, AudioSource>();
    void PlayOneShotSound(AudioClip sound)
    {
        // One AudioSource per clip name is added lazily to this GameObject. Replaying a clip
        // restarts its own source, while different clips can overlap. Clips that share a name
        // share one source.
        if (!sounds.ContainsKey(sound.name)) sounds.Add(sound.name, gameObject.AddComponent<AudioSource>());
        var s = sounds[sound.name];
        s.clip = sound;
        s.outputAudioMixerGroup = GameManager.instance.soundMixer;
        s.Stop();
        s.Play();
    }
    
    public void PlayFareDusme()
    {
        PlayOneShotSound(fareSound);
    }
    
    void Start()
    {
        kibirtKutusu.onPress.AddListener(() =>
        {
            kibritKutusuHolding = true;
            kibritKutusuStartVec = Camera.main.ScreenToViewportPoint(Input.mousePosition);
        });
        kibirtKutusu.onRelease.AddListener(() =>
        {
            kibritKutusuHolding = false;
        });
        
        kibrit.OnTriggerEnter2d.AddListener((coll) =>
        {
            if (coll.CompareTag("Player"))
            {
                PlayOneShotSound(kibritCakmaSound);
                kibrit.GetComponent<Image>().sprite = kibritBurning;
                kibrit.GetComponent<Image>().SetNativeSize();
                // This flag gates the Enemy branch, so an unlit match touching the Enemy does
                // nothing.
                isKibritBurning = true;
            }
            else if(coll.CompareTag("Enemy") && isKibritBurning)
            {
                kibrit.enabled = false;
                // Turning off the collider stops further trigger contacts, so the explosion and
                // the win are scheduled only once.
                kibrit.GetComponent<Collider2D>().enabled = false;

                GetComponent<Animator>().Play("anim");
                PlayOneShotSound(topPatlamaSound);

                this.WaitAndDo(3, () =>
                {
                    Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
                });
            }
        });
    }

    // Update is called once per frame
    void Update()
    {
        // Once the box has opened, the drag is no longer tracked.
        if (over) return;
        if (kibritKutusuHolding)
        {
            // Atan2(x, y) measures from the up axis with +x positive. For example, a drag straight
            // left (-1, 0) gives -90 and opens the box, a drag down-left (-1, -1) gives -135 and
            // does not, and a drag up-left (-1, 1) gives -45, which fails the strict comparison.
            // The drag must also exceed 0.07 of the screen.
            var angle = Mathf.Atan2(kibritKutusuVec.x, kibritKutusuVec.y)* Mathf.Rad2Deg;
            var magnitude = kibritKutusuVec.magnitude;
            if (angle < -45 && angle > -132 && magnitude > 0.07f)
            {
                over = true;
                kibirtKutusu.gameObject.SetActive(false);
                PlayOneShotSound(kutuAcmaSound);
                bg.sprite = kibritKutusuOpen;
                kibrit.gameObject.SetActive(true);
            }
        }
    }
}
