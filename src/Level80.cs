/*
 * Clicking the stove button enables its trigger and shows the burning sprite. While the can's
 * emitter reports a stay, Update adds frame time to curBurnDur. At 1 second the can shows can2,
 * and at 2 seconds dragging stops and the mouse tweens to the cat's mouth. Then the cat smiles and
 * the correct prefab wins half a second later. Exiting resets the counter and sprite, and a
 * coroutine replays the cat's sound every 3 seconds until over.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Level80 : MonoBehaviour
{
    public Image ocak;
    public BoxCollider2D ocakTrigger;
    public Sprite ocakBurn;
    public Button ocakBtn;
    public Image cat;
    public Transform catMouth;
    public Sprite catSmile;
    public Transform mouse;
    public Image can;
    public Sprite can1, can2;
    public TriggerEmitter canTrigger;
    public AudioSource kediAudioSource;

    float maxBurnDur = 2f;
    bool over;
    float curBurnDur;
    bool triggerStaying;

    private void Start()
    {
        ocakBtn.onClick.AddListener(() => {
            ocakBtn.interactable = false;
            ocakTrigger.enabled = true;
            ocak.sprite = ocakBurn;
            ocakBtn.GetComponent<AudioSource>().Play();
        });
        canTrigger.OnTriggerStay2d.AddListener((coll) => {
            triggerStaying = true;
        });
        canTrigger.OnTriggerExit2d.AddListener((coll) => {
            triggerStaying = false;
            curBurnDur = 0f;
            can.sprite = can1;
        });
        StartCoroutine(miyavla());
    }

    private void Update()
    {
        if (over)
            return;
        // Only exit clears triggerStaying, so time keeps counting between stay callbacks.
        if (!triggerStaying)
            return;
        curBurnDur += Time.deltaTime;
        if (curBurnDur >= maxBurnDur)
        {
            over = true;
            can.sprite = can1;
            can.GetComponent<DraggableItemV2>().enabled = cat.GetComponent<DraggableItemV2>().enabled = false;
            mouse.gameObject.SetActive(true);
            kediAudioSource.Stop();
            mouse.DOMove(catMouth.position, 1f).OnComplete(() => {
                cat.sprite = catSmile;
                this.WaitAndDo(0.5f, () => {
                    var correct = Instantiate(GameManager.instance.correctPrefab, transform);
                    correct.WinOnDestroyed();
                });
            });
        }
        else if (curBurnDur >= maxBurnDur / 2f && can.sprite != can2)
        {
            can.sprite = can2;
        }
    }

    IEnumerator miyavla()
    {
        while (!over)
        {
            cat.GetComponent<AudioSource>().Play();
            yield return new WaitForSeconds(3f);
        }
    }
}
