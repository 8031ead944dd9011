/*
 * Each of three draggable items, the keys, glasses and watch, is thrown into an object named
 * trash. On entry, the item's dragging and emitter are switched off. It then moves onto the trash
 * and shrinks to zero over one second. When the shrink completes, the matching girl image changes
 * sprite, a sound plays and a shared counter increments. The level is won when that counter
 * reaches three.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Level324 : MonoBehaviour
{
    public AudioClip unloveAudio;
    public AudioClip disappearAudio;
    public TriggerEmitter keys;
    public TriggerEmitter glasses;
    public TriggerEmitter watch;
    public Image girl1;
    public Image girl2;
    public Image girl3;
    public Sprite girl1_2;
    public Sprite girl2_2;
    public Sprite girl3_2;
    public int count;

    void Start()
    {
        keys.OnTriggerEnter2d.AddListener((Collider2D coll) =>
        {
            if (coll.name == "trash")
            {
                keys.GetComponent<DraggableItemV2>().enabled = false;
                disappearAudio.Play();
                keys.enabled = false;
                // Move and scale both take one second, so the sprite swap and count happen as the
                // item vanishes onto the trash.
                keys.transform.DOMove(coll.transform.position, 1f);
                keys.transform.DOScale(0, 1f).OnComplete(() =>
                {
                    girl1.sprite = girl1_2;
                    unloveAudio.Play();
                    // count is shared by all three handlers. The win fires on whichever item
                    // finishes shrinking third, for example keys, then watch, then glasses.
                    count++;
                    if (count == 3)
                    {
                        GameManager.WinGame(transform, 1.5f);
                    }
                });
            }
        });
        glasses.OnTriggerEnter2d.AddListener((Collider2D coll) =>
        {
            if (coll.name == "trash")
            {
                glasses.GetComponent<DraggableItemV2>().enabled = false;
                disappearAudio.Play();
                glasses.enabled = false;
                glasses.transform.DOMove(coll.transform.position, 1f);
                glasses.transform.DOScale(0, 1f).OnComplete(() =>
                {
                    girl2.sprite = girl2_2;
                    unloveAudio.Play();
                    count++;
                    if (count == 3)
                    {
                        GameManager.WinGame(transform, 1.5f);
                    }
                });
            }
        });
        watch.OnTriggerEnter2d.AddListener((Collider2D coll) =>
        {
            if (coll.name == "trash")
            {
                watch.GetComponent<DraggableItemV2>().enabled = false;
                disappearAudio.Play();
                watch.enabled = false;
                watch.transform.DOMove(coll.transform.position, 1f);
                watch.transform.DOScale(0, 1f).OnComplete(() =>
                {
                    girl3.sprite = girl3_2;
                    unloveAudio.Play();
                    count++;
                    if (count == 3)
                    {
                        GameManager.WinGame(transform, 1.5f);
                    }
                });
            }
        });
    }


}
