using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Wheel screen: a rewarded ad spins the wheel, the prize it stops on is paid, and the player goes on
/// to the next level, as on the bonus screen.
/// </summary>
public class WheelPanel : MonoBehaviour
{
    public static WheelPanel instance;

    /// <summary>
    /// The wheel speaks the daily gift's languages.
    /// </summary>
    public static List<Strings.Language> supportedLanguages = new List<Strings.Language>(DailyGiftPanel.supportedLanguages);

    public RectTransform wheel;
    public Button spinButton;
    public Button noThanksButton;
    public TextMeshProUGUI rewardTextField;
    /// <summary>
    /// Coins of each sector, counterclockwise from the pointer.
    /// </summary>
    public int[] prizes = { 20, 30, 40, 50, 60, 80 };

    public int reward { get; private set; }

    private void Start()
    {
        instance = this;

        spinButton.onClick.AddListener(() =>
        {
            spinButton.interactable = false;
            noThanksButton.interactable = false;
            GameManager.instance.ShowRewarded(GameManager.RewardedType.wheel);
        });
        noThanksButton.onClick.AddListener(() =>
        {
            noThanksButton.interactable = false;
            Continue();
        });
    }

    /// <summary>
    /// Turns several full rounds and stops with the chosen sector under the pointer, then pays it.
    /// </summary>
    public void Spin()
    {
        int sector = Random.Range(0, prizes.Length);
        reward = prizes[sector];
        float sectorAngle = 360f / prizes.Length;

        wheel.DORotate(new Vector3(0, 0, 360 * 5 - sector * sectorAngle), 4f, RotateMode.FastBeyond360).SetEase(Ease.OutQuart).OnComplete(() =>
        {
            rewardTextField.text = "x" + reward;
            GameManager.instance.coins += reward;
            AudioManager.instance.PlaySound(AudioManager.SoundType.dailyGift);
            this.WaitAndDo(1f, Continue);
        });
    }

    void Continue()
    {
        GameManager.instance.OpenLevel(GameManager.instance.currentLevel + 1);
    }
}
