/*
 * When the dragged light enters its target, it locks there, changes sprite and pulses forever. The
 * first car drops 250 units, and then the second car drives 5000 units left at 400 units per
 * second, which takes about 12.5 seconds.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level198 : MonoBehaviour
{
    public AudioClip snapSound;
    public TriggerEmitter cakar;
    public Sprite cakarImg2;
    public RectTransform car;
    public RectTransform car2;

    void Start()
    {
        cakar.OnTriggerEnter2d.AddListener((Collider2D coll) =>
        {
            cakar.GetComponent<DraggableItemV2>().enabled = false;
            cakar.GetComponent<Image>().sprite = cakarImg2;
            cakar.transform.position = coll.transform.position;
            AudioManager.instance.Play(snapSound);
            cakar.transform.DOScale(1.8f, 0.5f).SetLoops(-1, LoopType.Yoyo);
            car.DOAnchorPosY(-250, 1f).SetRelative().OnComplete(() => 
            {
                GetComponent<AudioSource>().Play();
                car2.DOAnchorPosX(-5000, 400).SetSpeedBased();
            });
            // The win prefab appears three seconds after the drop, independent of the car tweens.
            this.WaitAndDo(3f, () =>
            {
                Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
            });
        });
    }

}
