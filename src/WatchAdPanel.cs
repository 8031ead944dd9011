using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pop-up offering a rewarded ad for coins, opened when the player is short of coins or leaves the
/// shop; it slides up from below like the skip pop-up.
/// </summary>
public class WatchAdPanel : MonoBehaviour
{
    /// <summary>
    /// Where the offer was opened from.
    /// </summary>
    public enum Source
    {
        c_rewarded_shop_close
    }

    public static bool isOpened;
    public static WatchAdPanel instance;

    [SerializeField] private GameObject bg = default;
    [SerializeField] private RectTransform popUp = default;
    [SerializeField] private Button watchButton = default;

    private Tween popTween;
    private float hiddenY;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        // The ad pays through GameManager.RewardedWatched, like the other rewarded buttons.
        watchButton.onClick.AddListener(() =>
        {
            Close();
            GameManager.instance.ShowRewarded(GameManager.RewardedType.normal);
        });
    }

    private void Start()
    {
        isOpened = false;
        hiddenY = -transform.parent.GetComponent<RectTransform>().rect.height / 2 - 500;
        popUp.anchoredPosition = new Vector2(0, hiddenY);
    }

    private void LateUpdate()
    {
        if (isOpened && Input.GetKeyDown(KeyCode.Escape)) Close();
    }

    public void Open(Source source)
    {
        isOpened = true;
        popTween?.Kill();
        popTween = popUp.DOAnchorPosY(0, 0.3f).SetEase(Ease.OutBack, 1.05f);
        bg.SetActive(true);

        AudioManager.instance.PlaySound(AudioManager.SoundType.swish);
    }

    public void Close()
    {
        isOpened = false;
        popTween?.Kill();
        popTween = popUp.DOAnchorPosY(hiddenY, 0.3f).SetEase(Ease.InBack, 1.05f);
        bg.SetActive(false);

        AudioManager.instance.PlaySound(AudioManager.SoundType.swish);
    }
}
