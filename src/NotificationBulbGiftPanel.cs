/*
 * Runs a coin gift pop-up. Open slides popUp in, resets the two gift halves and pulses the ad
 * button. The claim button grants the base amount through GiveGift(false), while the ad button
 * only asks GameManager for a rewarded ad. GiveGift pays at once, splits the gift halves apart
 * over one second and calls Close a second later. The title and notification texts rotate through
 * four localized strings on one PlayerPrefs counter that only GetTitleText advances.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Unity.RemoteConfig;

public class NotificationBulbGiftPanel : MonoBehaviour
{
    #region Variables

    /// <summary>
    /// Base reward; GiveGift pays twice this, 50 coins, when isDouble is true.
    /// </summary>
    public static int cost
    {
        get
        {
            return 25;
        }
    }
    /// <summary>
    /// Set true when the pop-up opens or a grant starts, and reset in Start and Close.
    /// </summary>
    public static bool isOpened = false;
    [SerializeField] private ParticleSystem particles;
    [SerializeField] private GameObject bg;
    [SerializeField] private RectTransform popUp;
    [SerializeField] private Button claimButton;
    [SerializeField] private Button adButton;
    [SerializeField] private RectTransform box;
    [SerializeField] private RectTransform giftUp;
    [SerializeField] private RectTransform giftDown;
    [SerializeField] private TextMeshProUGUI costTextField;
    [SerializeField] private TextMeshProUGUI titleField;

    /// <summary>
    /// Current slide tween of popUp; Open and Close kill it first so two tweens never drive the
    /// same y together.
    /// </summary>
    private Tween popTween;
    private float hiddenY;
    #endregion

    #region Singleton

    public static NotificationBulbGiftPanel instance;
    /// <summary>
    /// A later copy destroys itself and returns before adding listeners, so only the kept instance
    /// gets button handlers.
    /// </summary>
    void Awake()
    {
        if (instance == null)
            instance = this;
        else
        {
            Destroy(gameObject);
            return;
        }

        claimButton.onClick.AddListener(() =>
        {
            GiveGift(false);
        });
        adButton.onClick.AddListener(() =>
        {
            // The pulse tween carries adButton as its id, so this stops it; disabling the button
            // blocks a second ad request.
            adButton.DOKill();
            adButton.interactable = false;
            GameManager.instance.ShowRewarded(GameManager.RewardedType.notif);
        });
    }

    #endregion

    public void GiveGift(bool isDouble)
    {
        adButton.DOKill();

        claimButton.interactable = false;
        adButton.interactable = false;

        // e.g. isDouble true gives 25 * 2 = 50 and the label reads X 50.
        int _cost = cost * (isDouble ? 2 : 1);
        costTextField.text = "X " + _cost;

        particles.gameObject.SetActive(true);
        box.DOKill();

        GetComponent<AudioSource>().Play();

        GameManager.instance.coins += _cost;
        isOpened = true;

        // Drives v from 0 to 400 in one second, moving giftUp up and giftDown down by v; the id
        // giftUp lets Open's giftUp.DOKill stop it on reopening. Close follows two seconds after
        // the grant.
        DOTween.To(v =>
        {
            giftUp.anchoredPosition = new Vector2(0, v);
            giftDown.anchoredPosition = new Vector2(0, -v);
        }, 0, 400, 1f).OnComplete(() =>
        {
            this.WaitAndDo(1f, () =>
            {
                Close();
            });
        }).SetId(giftUp);
    }

    void Start()
    {
        isOpened = false;
        // Half the parent height plus 1500 above centre, e.g. a 1920-tall parent gives 960 + 1500
        // = 2460.
        hiddenY = transform.parent.GetComponent<RectTransform>().rect.height / 2 + 1500f;
        popUp.anchoredPosition = new Vector2(0, hiddenY);

        // Stretches this panel to fill its parent with zero margins.
        RectTransform rt = GetComponent<RectTransform>();
        rt.anchorMin = Vector2.zero;
        rt.anchorMax = Vector2.one;
        rt.offsetMin = Vector2.zero;
        rt.offsetMax = Vector2.zero;

        costTextField.text = "X " + cost;
    }

    public static List<Strings.Language> supportedLanguages = new List<Strings.Language>{
        Strings.Language.EN,
        Strings.Language.TR,
        Strings.Language.ES,
        Strings.Language.PT,
        Strings.Language.DE,
        Strings.Language.FR,
        Strings.Language.IT,
        Strings.Language.RU,
        Strings.Language.VN,
        Strings.Language.KR,
        Strings.Language.PL,
        Strings.Language.JP,
        Strings.Language.TH,
        Strings.Language.IN,
        Strings.Language.MS,
        Strings.Language.AR,
        Strings.Language.CZ
    };

    void LateUpdate()
    {
    }

    /// <summary>
    /// Returns the title at the stored index, then advances it modulo four: stored 3 returns title4
    /// and saves 0.
    /// </summary>
    string GetTitleText()
    {
        string[] data =
        {
            Strings.cur["day3_gift_title1"],
            Strings.cur["day3_gift_title2"],
            Strings.cur["day3_gift_title3"],
            Strings.cur["day3_gift_title4"],
        };

        int val = PlayerPrefs.GetInt("day3_gift_text_loop_val", 0);

        string dataToReturn = data[val];

        PlayerPrefs.SetInt("day3_gift_text_loop_val", (val + 1) % data.Length);

        return dataToReturn;
    }

    /// <summary>
    /// Reads the counter without advancing it, so it pairs with the title the next GetTitleText
    /// call shows.
    /// </summary>
    public static string GetNotifText()
    {
        string[] data =
        {
            Strings.cur["day3_gift_notif_title1"],
            Strings.cur["day3_gift_notif_title2"],
            Strings.cur["day3_gift_notif_title3"],
            Strings.cur["day3_gift_notif_title4"],
        };

        int val = PlayerPrefs.GetInt("day3_gift_text_loop_val", 0);

        return data[val];
    }

    public static string GetNotifTitle()
    {
        string[] data =
        {
            Strings.cur["day3_gift_title1"],
            Strings.cur["day3_gift_title2"],
            Strings.cur["day3_gift_title3"],
            Strings.cur["day3_gift_title4"],
        };

        int val = PlayerPrefs.GetInt("day3_gift_text_loop_val", 0);

        return data[val];
    }

    public void Open()
    {
        isOpened = true;
        box.gameObject.SetActive(true);

        giftUp.DOKill();

        // Kills the split tween first so it cannot overwrite this reset of both halves to zero.
        giftUp.anchoredPosition = giftDown.anchoredPosition = Vector2.zero;

        claimButton.interactable = true;
        adButton.interactable = true;
        adButton.DOKill();
        // Scales to 2.25 and back each second with no end, until GiveGift or the ad tap kills it.
        adButton.transform.DOScale(2.25f, 1).SetLoops(-1, LoopType.Yoyo).SetId(adButton);
        
        popTween?.Kill();
        popTween = popUp.DOAnchorPosY(0, 0.5f).SetEase(Ease.OutBack, 1.05f);

        bg.SetActive(true);

        AudioManager.instance.PlaySound(AudioManager.SoundType.swish);

        // The ad choice shows only when GameManager reports a rewarded ad ready.
        adButton.gameObject.SetActive(GameManager.instance.IsRewardedReady());
    }

    public void Close()
    {
        isOpened = false;

        popTween?.Kill();
        popTween = popUp.DOAnchorPosY(hiddenY, 0.5f).SetEase(Ease.InBack, 1.05f);

        bg.SetActive(false);

        AudioManager.instance.PlaySound(AudioManager.SoundType.swish);


        box.gameObject.SetActive(false);
    }
}
