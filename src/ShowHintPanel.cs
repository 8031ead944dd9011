/*
 * Shows a paid hint popup that slides in from the right. The first Open charges cost coins, or
 * sends a player who cannot pay to the watch-ad panel; later opens are free. Close slides the
 * popup back out, and Escape closes it while the static isOpened is set.
 */
using DG.Tweening;
using UnityEngine;

public class ShowHintPanel : MonoBehaviour
{
    public static bool isOpened;

    [SerializeField] private GameObject bg = default;
    [SerializeField] private RectTransform popUp = default;

    private Tween popTween;
    public static ShowHintPanel instance;

    private float hiddenX;

    public static int cost
    {
        get
        {
            // Checks run in order and the first match wins, so VIP with a sale active still costs
            // 15; with no discount the cost is 25.
            if (VIPPanel.IsVIP || GameManager.IsTempVIP()) return 15;
            if (GameManager.IsTemp50Sale()) return 12;
            if (GameManager.IsTemp20Sale()) return 20;
            if (GameManager.IsTemp10Sale()) return 22;
            return 25;
        }
    }

    private void Awake () 
	{
        if (instance == null)
		{
			// Only the first panel to wake becomes instance.
			instance = this;
		}
	}

    private void LateUpdate()
    {
        if (isOpened && Input.GetKeyDown(KeyCode.Escape)) Close();
    }

    private void Start()
    {
        isOpened = false;
        // Parks the popup past the right edge: a parent 1080 wide gives hiddenX = 540 + 500 =
        // 1040.
        hiddenX = transform.parent.GetComponent<RectTransform>().rect.width / 2 + 500;
        popUp.anchoredPosition = new Vector2(hiddenX, 0);
        var rectTransform = GetComponent<RectTransform>();
        // Stretches this panel over its whole parent with no inset.
        rectTransform.anchorMin = Vector2.zero;
        rectTransform.anchorMax = Vector2.one;
        rectTransform.offsetMin = Vector2.zero;
        rectTransform.offsetMax = Vector2.zero;
    }
    
    /// <summary>
    /// Set by the first paid open and never cleared here, so the charge happens once per panel
    /// object.
    /// </summary>
    private bool alreadyOpened;

    public void Open()
    {
        if (!alreadyOpened && GameManager.instance.coins < cost)
        {
            AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
            WatchAdPanel.instance.Open(WatchAdPanel.Source.c_rewarded_shop_close);
            return;
        }
        isOpened = true;
        if (!alreadyOpened)
        {
            AudioManager.instance.PlaySound(AudioManager.SoundType.getCouns);
            GameManager.instance.coins -= cost;
            alreadyOpened = true;
        }

        popTween?.Kill();
        popTween = popUp.DOAnchorPosX(0, 0.3f).SetEase(Ease.OutBack, 1.05f);
        bg.SetActive(true);
        
        AudioManager.instance.PlaySound(AudioManager.SoundType.swish);
    }

    public void Close()
    {
        isOpened = false;
        
        popTween?.Kill();
        popTween = popUp.DOAnchorPosX(hiddenX, 0.3f).SetEase(Ease.OutBack, 1.05f);
        bg.SetActive(false);
        AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
        AudioManager.instance.PlaySound(AudioManager.SoundType.swish);
    }
}
