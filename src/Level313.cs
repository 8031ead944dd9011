/*
 * Makes the fish bob in place, lets the player drag them, and on drop sends each one back to its
 * start, where the bob resumes. Start positions are stored in poses before any tween moves the
 * fish. The special fish wins the level on its first trigger contact.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level313 : MonoBehaviour
{
    public float speed = 500;
    public AudioClip returnAudio;
    public AudioClip hookAudio;

    public TriggerEmitter specialFish;
    public Sprite specialSprite;
    Dictionary<RectTransform,Vector2> poses = new Dictionary<RectTransform, Vector2>();
    public RectTransform[] fishes;
    // Start is called before the first frame update
    void Start()
    {
        foreach (var fish in fishes)
        {
            // Add throws if the same fish appears twice in fishes.
            poses.Add(fish,fish.anchoredPosition);
            fish.DOAnchorPosY(25,1).SetRelative(true).SetLoops(-1,LoopType.Yoyo).SetEase(Ease.Linear).SetId(fish).SetDelay(Random.value);

            fish.GetComponent<DraggableItemV2>().DragStartedEvent.AddListener(()=>
            {
                // The bob and return tweens share the fish as their id, so this stops both before
                // a drag.
                DOTween.Kill(fish);
            });

            fish.GetComponent<DraggableItemV2>().DragEndedEvent.AddListener(()=>
            {
                returnAudio.Play();
                // Speed-based at speed units per second: at 500, a fish dropped 250 units away
                // returns in 0.5 s.
                fish.DOAnchorPos(poses[fish],speed).SetSpeedBased(true).SetId(fish).OnComplete(()=>
                    {
                        fish.DOAnchorPosY(25,1).SetRelative(true).SetLoops(-1,LoopType.Yoyo).SetEase(Ease.Linear).SetId(fish);
                    });
            });
        }

        specialFish.OnTriggerEnter2d.AddListener((coll)=>
        {
            hookAudio.Play();
            specialFish.enabled = false;
            specialFish.GetComponent<Image>().sprite = specialSprite;
            specialFish.transform.DOScale(1.2f,0.25f).SetLoops(2,LoopType.Yoyo);
            specialFish.GetComponent<DraggableItemV2>().enabled = false;

            GameManager.WinGame(transform);
        });
    }
}
