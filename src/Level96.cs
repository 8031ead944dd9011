/*
 * When cow1 touches another draggable, both stop dragging, a sound plays and the heart scales up.
 * After that tween the kid buttons appear and fly out, and each click hides one kid until the
 * fourth click spawns the win prefab.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level96 : MonoBehaviour {
    public TriggerEmitter cow1;
    public Transform heart;

    public Button[] kids;

    int count;
    void Start() {
        cow1.OnTriggerEnter2d.AddListener(coll => {
            cow1.GetComponent<DraggableItemV2>().enabled = false;
            coll.GetComponent<DraggableItemV2>().enabled = false;
            GetComponent<AudioSource>().Play();
            heart.DOScale(1f, 1f).SetEase(Ease.OutBack).OnComplete(() => {
                foreach (var curKid in kids) {
                    curKid.gameObject.SetActive(true);
                    // From() swaps the tween's ends, so each kid starts at the heart and travels
                    // to its placed position in 0.4 to 0.6 s, after a random delay of up to 0.2 s.
                    curKid.transform.DOMove(heart.position, Random.Range(.4f, .6f)).OnPlay(() => {
                        curKid.GetComponent<AudioSource>().Play();
                    }).SetDelay(Random.value * .2f).From();
                }
            });
        });

        foreach (Button kid in kids) {
            kid.onClick.AddListener(() => {
                kid.gameObject.SetActive(false);

                count++;
                if (count == 4) {
                    Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
                }
            });
        }
    }

}
