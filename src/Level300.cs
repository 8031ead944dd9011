/*
 * Runs a puzzle in which seven placements must be made before the tray can be given to a face. An
 * item dragged onto the object named after it with " (1)" added disappears, shows that slot's
 * image and adds one to count. Dropping an item on the face, or the tray before count is 7, sends
 * it back to its start while the face shakes and a refusal sound plays. When the tray reaches the
 * face with count at 7, the face turns happy and bobs, then the tray shrinks into mouthPlace and
 * the correct prefab spawns.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Level300 : MonoBehaviour
{
    public AudioClip noAudio;
    public AudioClip yesAudio;

    /// <summary>
    /// Holds the start position of each item and of the tray, used to send them back; Add throws if
    /// the same RectTransform appears twice.
    /// </summary>
    Dictionary<RectTransform, Vector2> poses = new Dictionary<RectTransform, Vector2>();

    public float faceSpeed = 0.25f;
    public AnimationCurve curve;
    public RectTransform[] items;
    public RectTransform tray;
    public int count;
    public Image face;
    public Sprite faceHappy;
    public Transform mouthPlace;

    void Start()
    {
        foreach (var item in items)
        {
            poses.Add(item, item.anchoredPosition);
            item.GetComponent<TriggerEmitter>().OnTriggerEnter2d.AddListener(
                coll =>
                {
                    // An item named "x" matches only the collider named "x (1)".
                    if (coll.name == item.name + " (1)")
                    {
                        item.gameObject.SetActive(false);
                        AudioManager.PlaySnap();
                        coll.GetComponent<Image>().enabled = true;
                        count++;
                    }
                    else if (coll.name == "face")
                    {
                        // Dragging and trigger events stay off during the 1-second return, so the
                        // item cannot hit anything on the way back; the OnComplete callback turns
                        // both on again.
                        item.GetComponent<DraggableItemV2>().Disable();
                        item.GetComponent<TriggerEmitter>().enabled = false;
                        item.DOAnchorPos(poses[item], 1f).OnComplete(() =>
                        {
                            item.GetComponent<DraggableItemV2>().Enable();
                            item.GetComponent<TriggerEmitter>().enabled = true;
                        });
                        // Completing any running face tween first, found through SetId(face),
                        // keeps shakes from stacking; the new shake then moves the face to x 15
                        // along curve, twice.
                        DOTween.Kill(face, true);
                        face.rectTransform.DOAnchorPosX(15f, faceSpeed).SetEase(curve).SetId(face).SetLoops(2, LoopType.Restart);
                        noAudio.Play();
                    }

                });
        }
        poses.Add(tray, tray.anchoredPosition);
        tray.GetComponent<TriggerEmitter>().OnTriggerEnter2d.AddListener(
                coll =>
                {
                    if (coll.name == "face")
                    {
                        // The check is exact, so the tray is rejected through the else branch
                        // until seven placements are made.
                        if (count == 7)
                        {

                            // The tray is never re-enabled in this branch, because this is the
                            // ending.
                            tray.GetComponent<DraggableItemV2>().Disable();
                            tray.GetComponent<TriggerEmitter>().enabled = false;
                            DOTween.Kill(face, true);
                            face.sprite = faceHappy;
                            yesAudio.Play(0.95f);
                            // Bobs the face to y 215 over twice faceSpeed, twice; only after that
                            // does the tray scale to 0 while moving to mouthPlace over 1 second,
                            // followed by the correct prefab.
                            face.rectTransform.DOAnchorPosY(215f, faceSpeed * 2f).SetEase(curve).SetId(face).SetLoops(2, LoopType.Restart).OnComplete(() =>
                            {
                                tray.transform.DOScale(0, 1f);
                                tray.transform.DOMove(mouthPlace.position, 1f).OnComplete(() => Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed());

                            });
                        }
                        else
                        {
                            tray.GetComponent<DraggableItemV2>().Disable();
                            tray.GetComponent<TriggerEmitter>().enabled = false;
                            tray.DOAnchorPos(poses[tray], 1f).OnComplete(() =>
                            {
                                tray.GetComponent<DraggableItemV2>().Enable();
                                tray.GetComponent<TriggerEmitter>().enabled = true;
                            });
                            DOTween.Kill(face, true);
                            noAudio.Play();
                            face.rectTransform.DOAnchorPosX(15f, faceSpeed).SetEase(curve).SetId(face).SetLoops(2, LoopType.Restart);
                        }
                    }

                });
    }
}
