/*
 * Wires the bottom bar buttons to the hint, gift, rewarded ad and skip actions, fills in the hint
 * and skip costs, and keeps two buttons pulsing at set intervals.
 */
using System.Collections;

using DG.Tweening;

using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class LevelBottomPanel : MonoBehaviour {
    public Button hintButton;
    public Button giftButton;
    public Button adButton;
    public Button skipButton;

    public TextMeshProUGUI hintCostField;
    public TextMeshProUGUI skipCostField;

    private void Awake() {
        hintButton.onClick.AddListener(() => {
            ShowHintPanel.instance?.Open();
        });

        giftButton.onClick.AddListener(() => {
            DailyGiftPanel.instance?.Open();
        });

        adButton.onClick.AddListener(() => {
            GameManager.instance.ShowRewarded(GameManager.RewardedType.normal);
        });

        skipButton.onClick.AddListener(() => {
            SkipLevelPanel.instance?.Open();
        });

        StartCoroutine(BounceTransform(skipButton.transform, 120f));
        StartCoroutine(BounceTransform(hintButton.transform, 15f));
    }

    private void Start() {
        hintCostField.text = "X" + ShowHintPanel.cost.ToString();
        skipCostField.text = "X" + SkipLevelPanel.cost.ToString();
    }

    /// <summary>
    /// Loops for as long as the coroutine runs. Every time seconds, the scale tweens to 1.15 and
    /// back; the 4 yoyo loops give two pulses. Skip pulses every 120 s and hint every 15 s.
    /// </summary>
    IEnumerator BounceTransform(Transform t, float time) {
        while (true) {
            yield return new WaitForSeconds(time);
            t.DOScale(1.15f, .25f).SetLoops(4, LoopType.Yoyo);
        }
    }
}
