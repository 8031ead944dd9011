/*
 * Drives the panel shown between levels: Next routes the player onward, the ad icon requests a
 * rewarded ad, and Share opens the native share sheet. Static flags set before the panel loads
 * decide whether a weekly reward is animated in and whether Next returns to the weekly flow. A
 * share pays out once, when the app resumes after Share, and that claim is stored in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using System.Collections.Generic;

public class NextLevelPanel : MonoBehaviour
{
    /// <summary>
    /// Statics keep their values across scene loads, so these carry requests into this panel; each
    /// one is cleared when it is used.
    /// </summary>
    public static bool comingFromWeekly = false;
    public static bool giveWeeklyRewarded = false;
    private static List<Strings.Language> langsToSkipBonus = new List<Strings.Language>();

    [SerializeField] private Transform coinField;
    [SerializeField] private TextMeshProUGUI coinTextField;
    [SerializeField] private GameObject crossPromo;
    [SerializeField] private Button adIcon;
    [SerializeField] private Button nextButton;
    [SerializeField] private GameObject shareBonusIcon;
    [SerializeField] private GameObject removeAdsButton;

    private bool shareClicked;
    private bool nextClicked;

    void Start()
    {
        crossPromo.SetActive(GameManager.instance.CanShowCrossPromo());
        removeAdsButton.SetActive(GameManager.instance.CanShowRemoveAds());

        // Next is disabled on the first tap so GoToNextLevel runs only once; nextClicked keeps it
        // disabled across pause and resume.
        nextButton.onClick.AddListener(() =>
        {
            nextButton.interactable = false;
            nextClicked = true;
            AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);

            GoToNextLevel();
        });

        adIcon.onClick.AddListener(() =>
        {
            GameManager.instance.ShowRewarded(GameManager.RewardedType.normal);
        });

        if (PlayerPrefs.HasKey("shareClaimed")) shareBonusIcon.SetActive(false);

        if (giveWeeklyRewarded)
        {
            GiveWeeklyReward();
        }
    }

    private void GiveWeeklyReward()
    {
        // The flag is cleared first so the reward is paid once per request.
        giveWeeklyRewarded = false;

        GameManager.instance.coins += WeeklyManager.reward;
        // Coins are credited at once, but the label shows the old total until the first scale-up
        // ends. With 100 coins and a reward of 50, it shows 100 and then 150.
        coinTextField.text = (GameManager.instance.coins - WeeklyManager.reward).ToString();

        Sequence seq = DOTween.Sequence();
        seq.Append(coinField.DOScale(1.2f, 1));
        seq.AppendCallback(() =>
        {
            AudioManager.instance.PlaySound(AudioManager.SoundType.dailyGift);
            coinTextField.text = GameManager.instance.coins.ToString();
        });
        seq.Append(coinTextField.transform.DOScale(1.4f, 0.3f).SetLoops(2, LoopType.Yoyo));
        seq.Append(coinField.DOScale(1, 1));
    }

    private void GoToNextLevel()
    {
        if (comingFromWeekly)
        {
            comingFromWeekly = false;

            if (WeeklyManager.HasUnplayedWeekly())
            {
                SceneManager.LoadSceneAsync("WeeklyLevels");
            }
            else GameManager.instance.OpenLevel(0);

            return;
        }

        // Weekly runs return above, so only normal levels count toward bonusCounter. The counter
        // increments even when the rate level opens.
        GameManager.instance.bonusCounter++;

        // The rate level is checked first. Otherwise, with a rewarded ad ready, counters 3, 9 and
        // 15 open the bonus scene and 6, 12 and 18 open the wheel; any other case opens
        // currentLevel + 1.
        if (GameManager.instance.currentLevel == RemoteConfigController.GetRateAfterLevel())
        {
            GameManager.instance.OpenRateLevel();
        }
        else if (GameManager.instance.IsRewardedReady() && (GameManager.instance.bonusCounter >= 0 && GameManager.instance.bonusCounter % 6 == 3))
        {
            GameManager.instance.OpenBonusScene();
        }
        else if (GameManager.instance.IsRewardedReady() && (GameManager.instance.bonusCounter >= 0 && GameManager.instance.bonusCounter % 6 == 0))
        {
            // Languages outside WheelPanel.supportedLanguages fall back to the bonus scene.
            if (WheelPanel.supportedLanguages.Contains(Strings.curLang))
                GameManager.instance.OpenWheelScene();
            else
                GameManager.instance.OpenBonusScene();
        }
        else
        {
            GameManager.instance.OpenLevel(GameManager.instance.currentLevel + 1);
        }
    }

    public void Share()
    {
        shareClicked = true;

        // Share for share bonus
        string link = "http://share.example/app";
        new NativeShare().SetText(string.Format(Strings.cur["settings_share_text"], link)).SetTitle("Brain Test").Share();
    }

    private void OnApplicationPause(bool pause)
    {
        // Resuming after Share grants 25 coins only if shareClaimed is unset and then sets it, so
        // the bonus is paid once for as long as that key persists.
        if (!pause && shareClicked)
        {
            shareClicked = false;
            if (!PlayerPrefs.HasKey("shareClaimed"))
            {
                GameManager.instance.coins += 25;
                PlayerPrefs.SetInt("shareClaimed", 1);
                shareBonusIcon.SetActive(false);
            }
        }

        // Runs on every pause and resume; Next stays locked once it was pressed.
        nextButton.interactable = !nextClicked;
    }

    private void OnDestroy()
    {
    }
}
