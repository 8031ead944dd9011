/*
 * Wins when the bulb touches any collider. It stops dragging, plays the snap, then shrinks to
 * nothing while flying to far over 0.15 s, after which far is shown and the win is called.
 */
using DG.Tweening;
using UnityEngine;

public class Level316 : MonoBehaviour
{
    public AudioClip snapAudio;
    public TriggerEmitter ampul;
    public GameObject far;
    // Start is called before the first frame update
    void Start()
    {
        ampul.OnTriggerEnter2d.AddListener((coll) =>
        {
            ampul.enabled = false;
            ampul.GetComponent<DraggableItemV2>().Disable();
            snapAudio.Play();
            ampul.transform.DOScale(0, 0.15f);
            ampul.transform.DOMove(far.transform.position, 0.15f).OnComplete(() =>
            {
                far.SetActive(true);
                GameManager.WinGame(transform);
            });
        });
    }

}
