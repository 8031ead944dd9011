/*
 * On the first trigger contact, plays this object's audio, tweens the bull onto this position in
 * 0.75 s, then spawns the correct marker here; over blocks any later contacts.
 */
using UnityEngine;
using DG.Tweening;

public class Level45_red : MonoBehaviour {
    public Transform bull;

    private bool over;

    private void OnTriggerEnter2D(Collider2D collision) {
        if (over) return;
        over = true;
        GetComponent<AudioSource>().Play();
        bull.DOMove(transform.position, .75f).OnComplete(() => {
            Instantiate(GameManager.instance.correctPrefab, transform.position, Quaternion.identity, transform.parent).WinOnDestroyed();
        });
    }
}
