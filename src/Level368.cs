/*
 * Every collider the sword touches whose name contains "beard" is disabled, slid to y -175 and
 * faded out over one second; the level is won when that name also contains "woman".
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Level368 : LevelBase
{
    public AudioClip swordAudio;
    public TriggerEmitter sword;

    void Start()
    {
        sword.OnTriggerEnter2d.AddListener((coll)=>{
            if (coll.name.Contains("beard"))
            {
                swordAudio.Play();
                coll.enabled = false;
                coll.GetComponent<RectTransform>().DOAnchorPosY(-175,1);
                coll.GetComponent<Image>().DOColor(new Color(1,1,1, 0), 1);
                if (coll.name.Contains("woman"))
                {
                    Win();
                }
            }
        });
    }
}
