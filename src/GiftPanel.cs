/*
 * A gift popup that slides in from above the screen. Opening the gift grants coins at most once
 * per day, and the last opening time is stored in PlayerPrefs. Open decides between the gift
 * content and a "come back tomorrow" view. The skip button plays the opening effects and adds cost
 * coins. Close slides the popup back out. A static isOpened flag lets other code and LateUpdate's
 * Escape check see whether it is showing.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;
using TMPro;

public class GiftPanel : MonoBehaviour
{
    public static bool isOpened;

    [SerializeField] GameObject comeBackTomorrow;
    [SerializeField] Image bgImage;
    [SerializeField] Sprite spriteOpened;
    [SerializeField] Sprite spriteNormal;
    [SerializeField] ParticleSystem particles;
    [SerializeField] Animator anim;
    [SerializeField] GameObject bg;
    [SerializeField] RectTransform popUp;
    [SerializeField] Button skipButton;
    [SerializeField] GameObject content, giftUp, giftDown;

    [SerializeField] private TextMeshProUGUI costTextField;

    public static int cost
    {
        get
        {
            if (VIPPanel.IsVIP)
            {
                // VIP players receive 20 coins per gift; everyone else receives 10.
                return 20;
            }
            else
            {
                return 10;
            }
        }
    }

    Tween popTween;
    float hiddenY;

    private void Awake()
    {
        // Only the first panel registers as instance; later ones keep running but are not
        // reachable through it.
        if (instance == null)
        {
            instance = this;
        }

        skipButton.onClick.AddListener(() =>
        {
            skipButton.interactable = false;
            anim.Play("giftopen");
            particles.gameObject.SetActive(true);
            GetComponent<AudioSource>().Play();
            // The coins property persists the new total and raises its change event.
            GameManager.instance.coins += cost;
            bgImage.sprite = spriteOpened;
            // The stored time makes CanOpenGift false for the next day, so a later Open shows
            // "come back tomorrow" instead of the content.
            SaveOpenedTime();

            this.WaitAndDo(1, () =>
            {
                giftUp.SetActive(false);
                giftDown.SetActive(false);
            });
        });
    }

    public static GiftPanel instance;

    void Start()
    {
        isOpened = false;
        // Places the popup above the parent's top edge. Example: a parent height of 1920 gives
        // 1460.
        hiddenY = transform.parent.GetComponent<RectTransform>().rect.height / 2 + 500;

        popUp.anchoredPosition = new Vector2(0, hiddenY);

        // Stretches the panel to fill its parent exactly.
        var rectTransform = GetComponent<RectTransform>();
        rectTransform.anchorMin = Vector2.zero;
        rectTransform.anchorMax = Vector2.one;
        rectTransform.offsetMin = Vector2.zero;
        rectTransform.offsetMax = Vector2.zero;


        costTextField.text = "X " + cost;
    }

    void LateUpdate()
    {
        if (isOpened && Input.GetKeyDown(KeyCode.Escape))
        {
            Close();
        }
    }

    public void Open()
    {
        isOpened = true;
        giftUp.SetActive(true);
        giftDown.SetActive(true);

        // Content and the "come back tomorrow" view are mutually exclusive for a given time check.
        content.SetActive(CanOpenGift());
        comeBackTomorrow.SetActive(!CanOpenGift());
        skipButton.interactable = true;
        popTween?.Kill();
        popTween = popUp.DOAnchorPosY(0, 0.5f).SetEase(Ease.OutBack, 1.05f);
        bg.SetActive(true);
        AudioManager.instance.PlaySound(AudioManager.SoundType.swish);
        bgImage.sprite = spriteNormal;
    }

    public void Close()
    {
        isOpened = false;
        content.SetActive(false);
        popTween?.Kill();
        popTween = popUp.DOAnchorPosY(hiddenY, 0.5f).SetEase(Ease.InBack, 1.05f);
        bg.SetActive(false);
        AudioManager.instance.PlaySound(AudioManager.SoundType.swish);
        AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
        anim.Play("giftclose");
    }

    void SaveOpenedTime()
    {
        // ToBinary keeps the DateTime kind, so FromBinary in CanOpenGift restores the same local
        // time.
        PlayerPrefs.SetString("lastGiftTime", DateTime.Now.ToBinary().ToString());
    }
    bool CanOpenGift()
    {
        if (!PlayerPrefs.HasKey("lastGiftTime"))
            return true;
        DateTime lastOpenedTime = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("lastGiftTime")));
        // Requires strictly more than one day. Exactly 24 hours returns false, and 25 hours
        // returns true.
        return (DateTime.Now - lastOpenedTime).TotalDays > 1;
    }
}
