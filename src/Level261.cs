/*
 * Plays the anger sound at start. The first trigger contact on the paint fades the red bar to
 * transparent over 1 second, then swaps the bad monster for the good one and wins 1.5 seconds
 * later.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level261 : MonoBehaviour
{
    public AudioClip angerSound;
    public AudioClip happySound;
    public GameObject monsterBad;
    public GameObject monsterGood;
    public Image barRed;
    public TriggerEmitter paint;

    bool over;

    void Start()
    {
        angerSound.Play();
        paint.OnTriggerEnter2d.AddListener((Collider2D coll) =>
        {
            // Guards against repeated contacts starting more fades and wins.
            if (over) { return; }
            over = true;
            barRed.DOColor(new Color(1, 1, 1, 0), 1f).OnComplete(() =>
            {
                happySound.Play();
                monsterBad.ReplaceWith(monsterGood);
                this.WaitAndDo(1.5f, () => Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed());
            });
        });
    }
}
