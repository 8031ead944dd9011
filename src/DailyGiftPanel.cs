/*
 * A popup that grants a daily coin gift, doubled through a rewarded ad. Open slides it in. When an
 * ad is ready, Open hides the plain claim button for two seconds while the ad button pulses.
 * GiveGift disables both buttons and plays a coin animation. It then adds the coins, schedules the
 * next gift and calls Close, which slides the popup away. The static isOpened, cost and instance
 * are readable from other code.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

using Debug = UnityEngine.Debug;
using DG.Tweening;

public class DailyGiftPanel : MonoBehaviour
{
    /// <summary>
    /// The base payout is 40 for permanent or temporary VIP, otherwise 20. GiveGift(true) doubles
    /// it, so a VIP gets 80.
    /// </summary>
    public static int cost
    {
        get
        {
            if (VIPPanel.IsVIP || GameManager.IsTempVIP())
            {
                return 40;
            }
            return 20;
        }
    }
    public static bool isOpened = false;
    [SerializeField]
    private ParticleSystem particles;
    [SerializeField]
    private GameObject bg;
    [SerializeField]
    private RectTransform popUp;
    [SerializeField]
    private Button claimButton;
    [SerializeField]
    private Button adButton;
    [SerializeField]
    private TextMeshProUGUI costTextField;

    [SerializeField]
    private Image claimButtonImage;
    [SerializeField]
    private TextMeshProUGUI claimButtonText;
    [SerializeField]
    private TextMeshProUGUI claimButtonText2;
    [SerializeField]
    private RectTransform pack;
    [SerializeField]
    private Transform coinPop;
    private Tween popTween;
    private float hiddenY;
    public static DailyGiftPanel instance = null;

    public static List<Strings.Language> supportedLanguages = new List<Strings.Language> { 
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
    void Awake()
    {
        // Only the first panel is kept. Any later copy destroys its GameObject and skips wiring
        // the listeners.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }



        claimButton.onClick.AddListener(() => GiveGift(false));

        adButton.onClick.AddListener(() => 
        {
            // This stops the pulse tween, which uses the button as its id, and disables the button
            // before it requests a daily rewarded ad.
            DOTween.Kill(adButton);
            adButton.interactable = false;
            GameManager.instance.ShowRewarded(GameManager.RewardedType.daily);
        });
    }

    public void GiveGift(bool isDouble)
    {
        DOTween.Kill(adButton);
        claimButton.interactable = false;
        adButton.interactable = false;

        // The amount is computed once, so the label and the coins added later match even if VIP
        // status changes meanwhile. For example, a non-VIP doubled gift is 20*2=40, shown as "X
        // 40".
        int curCost = cost * (isDouble?2:1);
        costTextField.text = "X " + curCost;

        particles.gameObject.SetActive(true);
        isOpened = true;

        // After one second the pop sound plays and coinPop grows to full size over one second. On
        // completion the coins are added and the next gift is scheduled, and the panel closes one
        // second later.
        this.WaitAndDo(1f, () =>
        {
            coinPopPopAudio.Play();

            coinPop.DOScale(1f, 1f).OnComplete(() =>
            {
                GetComponent<AudioSource>().Play();
                GameManager.instance.coins += curCost;
                GameManager.SetDailyGiftTomorrow();

                this.WaitAndDo(1f, () =>
                {
                    Close();
                });
            });
        });
    }

    public AudioClip coinPopPopAudio;

    void Start()
    {
        isOpened = false;
        // hiddenY sits 1500 units beyond half the parent's height. For a parent 1920 tall, that is
        // 960+1500=2460.
        hiddenY = transform.parent.GetComponent<RectTransform>().rect.height / 2f + 1500;
        popUp.anchoredPosition = new Vector2(0f, hiddenY);

        // Stretches the panel to fill its parent exactly.
        var rectTransform = GetComponent<RectTransform>();
        rectTransform.anchorMin = Vector2.zero;
        rectTransform.anchorMax = Vector2.one;
        rectTransform.offsetMin = Vector2.zero;
        rectTransform.offsetMax = Vector2.zero;

        costTextField.text = "X " + cost.ToString();
    }

    public void Open()
    {
        isOpened = true;
        // With an ad available, the claim button starts invisible and disabled. After two seconds
        // it fades in only if the ad button is still interactable, that is, not pressed.
        if (GameManager.instance.IsRewardedReady())
        {
            claimButton.interactable = false;

            claimButtonImage.color = new Color(1f,1f,1f,0f);
            claimButtonText.color = new Color(0f, 0f, 0f, 0f);
            claimButtonText2.color = new Color(0f, 0f, 0f, 0f);

            this.WaitAndDo(2f, () =>
            {
                if (adButton.interactable)
                {
                    claimButton.interactable = true;
                    claimButtonImage.DOColor(Color.white, 1f).SetEase(Ease.Linear);
                    claimButtonText.DOColor(Color.black, 1f).SetEase(Ease.Linear);
                    claimButtonText2.DOColor(Color.black, 1f).SetEase(Ease.Linear);
                }
            });


            adButton.interactable = true;
        }
        else
        {
            claimButton.interactable = true;

            claimButtonImage.color = Color.white;
            claimButtonText.color = Color.black;
            claimButtonText2.color = Color.black;

        }

        // Killing by id before starting a new loop keeps repeated opens from stacking pulse
        // tweens.
        adButton.gameObject.SetActive(GameManager.instance.IsRewardedReady());
        DOTween.Kill(adButton);

        // This loops forever between the current scale and 2.25, one second each way. Its id lets
        // DOTween.Kill(adButton) stop it.
        adButton.transform.DOScale(2.25f, 1f).SetLoops(-1, LoopType.Yoyo).SetId(adButton);

        // The previous slide is killed so the open and close tweens do not run against each other.
        popTween?.Kill();
        popTween = popUp.DOAnchorPosY(0, 0.5f).SetEase(Ease.OutBack, 1.05f);
        bg.SetActive(true);

        AudioManager.instance.PlaySound(AudioManager.SoundType.swish);

        particles.gameObject.SetActive(false);

        coinPop.localScale = Vector3.zero;
    }

    public void Close()
    {
        isOpened = false;
        popTween?.Kill();
        // The popup slides back to hiddenY with a backward ease, and coinPop is reset to zero
        // scale.
        popTween = popUp.DOAnchorPosY(hiddenY, 0.5f).SetEase(Ease.InBack, 1.05f);
        bg.SetActive(false);

        AudioManager.instance.PlaySound(AudioManager.SoundType.swish);

        particles.gameObject.SetActive(false);

        coinPop.localScale = Vector3.zero;
    }
}
