using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// VIP subscription pop-up. The purchase comes from the store: only its success callback,
/// Purchased, makes the player VIP, and the state is kept across launches.
/// </summary>
public class VIPPanel : MonoBehaviour
{
    public static VIPPanel instance;
    public static bool IsVIP { get; private set; }

    public UnityEvent PurchasedEvent = new UnityEvent();

    [SerializeField] private GameObject bg = default;
    [SerializeField] private RectTransform popUp = default;

    private Tween popTween;
    private float hiddenY;

    /// <summary>
    /// Reads the saved subscription at boot, before any store answer arrives.
    /// </summary>
    public static void SetSubscriptionDataOffline()
    {
        IsVIP = PlayerPrefsExtended.GetBool("vip_subscribed", false);
    }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    private void Start()
    {
        hiddenY = -transform.parent.GetComponent<RectTransform>().rect.height / 2 - 500;
        popUp.anchoredPosition = new Vector2(0, hiddenY);
    }

    public void Open()
    {
        popTween?.Kill();
        popTween = popUp.DOAnchorPosY(0, 0.3f).SetEase(Ease.OutBack, 1.05f);
        bg.SetActive(true);
        AudioManager.instance.PlaySound(AudioManager.SoundType.swish);
    }

    public void Close()
    {
        popTween?.Kill();
        popTween = popUp.DOAnchorPosY(hiddenY, 0.3f).SetEase(Ease.InBack, 1.05f);
        bg.SetActive(false);
        AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
    }

    /// <summary>
    /// The store's success callback for the subscription.
    /// </summary>
    public void Purchased()
    {
        PlayerPrefsExtended.SetBool("vip_subscribed", true);
        IsVIP = true;
        PurchasedEvent?.Invoke();
        Close();
    }
}
