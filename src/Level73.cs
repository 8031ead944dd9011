/*
 * The first swipe on any listed item swaps initial for final and tweens mouse to a fixed anchored
 * position over 1.25 seconds, then spawns the correct prefab at the mouse to win.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Level73 : MonoBehaviour
{
    public RectTransform mouse;
    public SwipeableItem[] swipes;
    public GameObject initial, final;

    bool over;

    private void Start()
    {
        foreach (var curSwipe in swipes)
        {
            curSwipe.onSwiped.AddListener(() => {
                // Shared by all swipe listeners, so later swipes do nothing.
                if (over)
                    return;
                over = true;
                initial.SetActive(false);
                final.SetActive(true);
                mouse.DOAnchorPos(new Vector2(-143, 223), 1.25f).SetEase(Ease.InOutQuad).OnComplete(() => {
                    var correct = Instantiate(GameManager.instance.correctPrefab, mouse.transform.position, Quaternion.identity, transform);
                    correct.WinOnDestroyed();
                });
            });
        }
    }
}
