/*
 * Runs a three-wave falling-items round. Each wave drops three items into different random slots
 * taken from places. The guy's trigger fails the level on a virus or chocolate; on anything else
 * it plays a sound and hides that object's Image. Each next wave starts from the completion
 * callback of the previous wave's last item, and only if that item's Image was hidden by then;
 * otherwise Res fails the level. The final wave staggers its items and wins when the
 * latest-delayed one lands. All tweens share this component as their id, so Res can stop every one
 * of them at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

public class Level336 : MonoBehaviour
{
    public AudioClip healthAudio;
    public TriggerEmitter guy;
    public RectTransform[] items, places;
    public RectTransform targetPlace;
    /// <summary>
    /// Guards Res so the failure prefab and scene reload happen once, even if several failing
    /// events arrive.
    /// </summary>
    bool resetted;
    /// <summary>
    /// With SetSpeedBased this is a speed in anchored units per second, not a duration: a 700-unit
    /// fall at 350 takes 2 seconds.
    /// </summary>
    public float fallSpeed = 350;
    void Start()
    {
        guy.OnTriggerEnter2d.AddListener((coll) =>
        {
            // Disabling the touched collider stops the same object from triggering again while it
            // keeps falling.
            coll.enabled = false;
            if(coll.name.Contains("virus") || coll.name == "chocolate" ) 
            {
                Res();
            }
            else
            {
                healthAudio.Play();
                coll.GetComponent<Image>().enabled = false;
            }
        });
        // Drawing and removing indexes from this list gives the three items of a wave three
        // different slots, e.g. picking 1 leaves {0, 2} for the next item.
        List<int> slots = new List<int>(){0, 1, 2};
        var randomIndex = slots[Random.Range(0, slots.Count)];
        slots.Remove(randomIndex);
        items[0].anchoredPosition = places[randomIndex].anchoredPosition;
        // Only y is tweened, so the item keeps its slot's x while it falls to targetPlace's
        // height.
        items[0].DOAnchorPosY(targetPlace.anchoredPosition.y, fallSpeed).SetSpeedBased().SetEase(Ease.Linear).SetId(this);
        randomIndex = slots[Random.Range(0, slots.Count)];
        slots.Remove(randomIndex);
        items[1].anchoredPosition = places[randomIndex].anchoredPosition;
        items[1].DOAnchorPosY(targetPlace.anchoredPosition.y, fallSpeed).SetSpeedBased().SetEase(Ease.Linear).SetId(this);
        randomIndex = slots[Random.Range(0, slots.Count)];
        slots.Remove(randomIndex);
        items[2].anchoredPosition = places[randomIndex].anchoredPosition;
        // The next wave is scheduled from here, so it starts when this item reaches the target
        // height.
        items[2].DOAnchorPosY(targetPlace.anchoredPosition.y, fallSpeed).SetSpeedBased().SetEase(Ease.Linear).SetId(this).OnComplete(() => 
        {
            // An Image that is still enabled means items[2] was not collected, which fails the
            // level instead of starting the next wave.
            if(!items[2].GetComponent<Image>().enabled)
            {
                slots = new List<int>(){0, 1, 2};
                randomIndex = slots[Random.Range(0, slots.Count)];
                slots.Remove(randomIndex);
                items[3].anchoredPosition = places[randomIndex].anchoredPosition;
                items[3].DOAnchorPosY(targetPlace.anchoredPosition.y, fallSpeed).SetSpeedBased().SetEase(Ease.Linear).SetId(this);
                randomIndex = slots[Random.Range(0, slots.Count)];
                slots.Remove(randomIndex);
                items[4].anchoredPosition = places[randomIndex].anchoredPosition;
                items[4].DOAnchorPosY(targetPlace.anchoredPosition.y, fallSpeed).SetSpeedBased().SetEase(Ease.Linear).SetId(this);
                randomIndex = slots[Random.Range(0, slots.Count)];
                slots.Remove(randomIndex);
                items[5].anchoredPosition = places[randomIndex].anchoredPosition;
                items[5].DOAnchorPosY(targetPlace.anchoredPosition.y, fallSpeed).SetSpeedBased().SetEase(Ease.Linear).SetId(this).OnComplete(() => 
                {
                    if(!items[5].GetComponent<Image>().enabled)
                    {
                        slots = new List<int>(){0, 1, 2};
                        // Each item of the last wave takes a different delay step, so the start
                        // times are 0, 1.5 and 3 seconds in random order.
                        List<int> delaySteps = new List<int>() {0,1,2};
                        var k = delaySteps[Random.Range(0, delaySteps.Count)];
                        delaySteps.Remove(k);
                        randomIndex = slots[Random.Range(0, slots.Count)];
                        slots.Remove(randomIndex);
                        items[6].anchoredPosition = places[randomIndex].anchoredPosition;
                        var tween6 = items[6].DOAnchorPosY(targetPlace.anchoredPosition.y, fallSpeed).SetSpeedBased().SetEase(Ease.Linear).SetId(this).SetDelay(k * 1.5f);
                        // The item with step 2 starts last and its landing wins the level. A virus
                        // or chocolate touched earlier has already called Res, whose Kill stops
                        // this callback from firing.
                        if(k == 2) tween6.OnComplete(() => 
                        {
                            GameManager.WinGame(transform, 0f);
                        });
                        k = delaySteps[Random.Range(0, delaySteps.Count)];
                        delaySteps.Remove(k);
                        randomIndex = slots[Random.Range(0, slots.Count)];
                        slots.Remove(randomIndex);
                        items[7].anchoredPosition = places[randomIndex].anchoredPosition;
                        var tween7 = items[7].DOAnchorPosY(targetPlace.anchoredPosition.y, fallSpeed).SetSpeedBased().SetEase(Ease.Linear).SetId(this).SetDelay(k * 1.5f);
                        if(k == 2) tween7.OnComplete(() => 
                        {
                            GameManager.WinGame(transform, 0f);
                        });
                        k = delaySteps[Random.Range(0, delaySteps.Count)];
                        delaySteps.Remove(k);
                        randomIndex = slots[Random.Range(0, slots.Count)];
                        slots.Remove(randomIndex);
                        items[8].anchoredPosition = places[randomIndex].anchoredPosition;
                        var tween8 = items[8].DOAnchorPosY(targetPlace.anchoredPosition.y, fallSpeed).SetSpeedBased().SetEase(Ease.Linear).SetId(this).SetDelay(k * 1.5f);
                        if(k == 2) tween8.OnComplete(() => 
                        {
                            GameManager.WinGame(transform, 0f);
                        });
                    }else Res();
                });
            }else Res();
        });
    }
    void Res()
    {
        if(resetted) return;
        guy.GetComponent<DraggableItemV2>().Disable();
        // Kills every tween tagged with SetId(this), so no pending wave or win callback runs after
        // a failure.
        DOTween.Kill(this);
        resetted = true;
        // The scene reloads only once the wrong-answer prefab is destroyed, restarting the level.
        Instantiate(GameManager.instance.wrongPrefab, transform)
        .OnDestroyed(()=> { UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name); } );
    }
}
