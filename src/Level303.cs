/*
 * Runs a room where flies wander until a meter is swiped. Each fly starts at a random table point
 * and chains speed-based tweens to new table points. Swiping the meter lowers its sprite and tints
 * the room cold, winning once the tint ends. It also stops each fly after a random delay and drops
 * it upside down to a random floor height. Update separately plays window open and close sounds as
 * the window slides.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;

public class Level303 : MonoBehaviour
{
    public RectTransform window;
    public AudioClip windowOpenAudio;
    public AudioClip windowCloseAudio;
    public AudioClip flyAudio;
    public AudioClip flyFallAudio;
    public Image room;
    public Color roomColdColor;

    public RectTransform tableRect;
    public RectTransform floorRect;
    public RectTransform[] flies;
    public SwipeableItem meter;
    public Sprite meterLow;
    public float flySpeed = 200f;
    /// <summary>
    /// A value of 1 means the closed sound played last, so no sound plays at start; the gap between
    /// 75 and 135 keeps it to one sound per crossing.
    /// </summary>
    public int lastPlayedAudio = 1;

    void Update()
    {
        if (window.anchoredPosition.y >= 135f && lastPlayedAudio != 0)
        {
            windowOpenAudio.Play();
            lastPlayedAudio = 0;
        }
        else if (window.anchoredPosition.y <= 75f && lastPlayedAudio != 1)
        {
            windowCloseAudio.Play();
            lastPlayedAudio = 1;
        }
    }
    void Start()
    {
        flyAudio.Play();
        foreach (var fly in flies)
        {
            fly.anchoredPosition = RandomPointOnTable();
            Fly(fly);
        }

        meter.onSwiped.AddListenerOnce(() =>
        {
            flyFallAudio.Play(0.5f);
            meter.GetComponent<Image>().sprite = meterLow;
            room.DOColor(roomColdColor, 1.5f).OnComplete(() =>
            {
                GameManager.WinGame(transform, 1f);
            });
            DOTween.Kill("fly", false);
            foreach (var fly in flies)
            {
                this.WaitAndDo(UnityEngine.Random.Range(0f, 1.5f), () =>
                {
                    // Kills this fly's own tweens by its id before it falls.
                    DOTween.Kill(fly, false);
                    float dur = UnityEngine.Random.Range(0.75f, 1.25f);
                    fly.DOLocalRotate(new Vector3(0, 0, 180), dur);
                    fly.DOAnchorPosY(RandomPointOnFloor().y, dur);
                });
            }
        });
    }

    void Fly(RectTransform fly)
    {
        // The tween is speed-based, so flySpeed is in units per second rather than a duration.
        // OnComplete starts the next leg, and killing the tween without completing it ends the
        // chain.
        fly.DOAnchorPos(RandomPointOnTable(), flySpeed).SetSpeedBased(true).OnComplete(() =>
        {
            Fly(fly);
        }).SetId(fly);
    }

    Vector2 RandomPointOnTable()
    {
        // Offsets the point by up to the table's width and height from its anchoredPosition; a
        // position of (100, 50) and size of (300, 80) give x in 100–400 and y in 50–130.
        return tableRect.anchoredPosition + new Vector2(UnityEngine.Random.Range(0f, tableRect.sizeDelta.x), UnityEngine.Random.Range(0f, tableRect.sizeDelta.y));
    }

    Vector2 RandomPointOnFloor()
    {
        return floorRect.anchoredPosition + new Vector2(UnityEngine.Random.Range(0f, floorRect.sizeDelta.x), UnityEngine.Random.Range(0f, floorRect.sizeDelta.y));
    }
}
