/*
 * The dal returns to its start after each drop. Any trigger contact from the hammer makes the wiz
 * dizzy and reveals the star. Dropping the star at or above startMinPos fades in the happy horse
 * eye and the princess, then wins after 1.5 seconds.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level262 : MonoBehaviour
{
    public AudioClip ses1;
    public AudioClip ses;

    public Image princess;

    public TriggerEmitter hammer;
    public Image wiz;
    public Sprite wizDizzySprite;
    public Image dizzyFx;
    public Sprite dizzyFxEmptySprite;
    public DraggableItemV2 star;
    public Transform startMinPos;
    public GameObject starSwiped;

    public Image horseSadEye;
    public Image horseHappyEye;
    public Image backWing;
    public Image frontWing;
    public DraggableItemV2 dal;
    Vector2 dalPos = Vector2.zero;

    void Start()
    {
        dalPos = dal.transform.position;
        // Return tweens carry dal as their id, so a new drag stops any return still running.
        dal.DragStartedEvent.AddListener(() => DOTween.Kill(dal));
        dal.DragEndedEvent.AddListener(() => {
            DOTween.Kill(dal);
            dal.transform.DOMove(dalPos, 1f).SetId(dal);
        });

        star.DragEndedEvent.AddListener(() =>
        {
            // Drops below the marker do nothing, so the star can simply be dragged again.
            if(star.transform.position.y < startMinPos.position.y) { return; }
            star.GetComponent<Image>().enabled = false;
            starSwiped.SetActive(true);
            horseSadEye.DOColor(new Color(1, 1, 1, 0), 0.5f).SetEase(Ease.Linear);
            horseHappyEye.DOColor(new Color(1, 1, 1, 1), 0.5f).SetEase(Ease.Linear);
            princess.DOColor(new Color(1, 1, 1, 1), 0.5f).SetEase(Ease.Linear);
            this.WaitAndDo(1.5f, () => Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed());
        });

        hammer.GetComponent<DraggableItemV2>().DragStartedEvent.AddListener(() =>
        {
            // The last sibling is drawn on top of the other UI elements under the same parent, so
            // the hammer is not hidden while dragged.
            hammer.transform.SetAsLastSibling();
        });

        star.DragStartedEvent.AddListener(() =>
        {
            star.GetComponent<Image>().color = Color.white;
            // Grabbing the star removes the dizzy effect's sprite, so the wiz's stars vanish once
            // the player takes one.
            dizzyFx.sprite = dizzyFxEmptySprite;
        });

        hammer.OnTriggerEnter2d.AddListener((Collider2D coll) =>
        {
            ses.Play(0.3f);
            ses1.Play();
            hammer.enabled = false;
            wiz.sprite = wizDizzySprite;
            dizzyFx.gameObject.SetActive(true);
            // The star becomes available only here, so its drag handlers can only run after the
            // hammer hit.
            star.gameObject.SetActive(true);
        });
    }
}
