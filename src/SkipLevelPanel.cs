/*
 * Offers skipping the current level for coins, through a popup that slides up from below. Open
 * shows the popup only when the player can afford cost; otherwise it opens the watch-ad panel. The
 * skip button then charges, hides the popup at once and asks the game manager to skip. Escape
 * closes the popup while the static isOpened is set.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class SkipLevelPanel : MonoBehaviour
{
    public static bool isOpened;
    
    [SerializeField] private GameObject bg = default;
    [SerializeField] private RectTransform popUp = default;
    [SerializeField] private Button skipButton = default;
    [SerializeField] private TextMeshProUGUI costTextField = default;

    private Tween popTween;
    public static SkipLevelPanel instance;
    
    private float hiddenY;

    public static int cost
    {
        get
        {
            // Half price, 25 instead of 50, under permanent or temporary VIP.
            if (VIPPanel.IsVIP || GameManager.IsTempVIP()) return 25;
            return 50;
        }
    }

    private void Awake () 
	{
        if (instance == null)
		{
			instance = this;
		}
        
        // The charge relies on Open having shown the panel only when coins covered cost.
        skipButton.onClick.AddListener(() =>
        {
            isOpened = false;
            GameManager.instance.coins -= cost;
            
            popTween?.Kill();
            // Kills any running tween, then snaps the popup 1500 units below centre instead of
            // animating it out.
            popUp.anchoredPosition = Vector2.up * -1500;
            bg.SetActive(false);
            GameManager.instance.SkipLevel();
        });
	}

    private void Start()
    {
        isOpened = false;
        // A parent 1920 tall gives hiddenY = -960 - 500 = -1460, just out of view below.
        hiddenY = -transform.parent.GetComponent<RectTransform>().rect.height / 2 - 500;
        popUp.anchoredPosition = new Vector2(0, hiddenY);
        var rectTransform = GetComponent<RectTransform>();
        rectTransform.anchorMin = Vector2.zero;
        rectTransform.anchorMax = Vector2.one;
        rectTransform.offsetMin = Vector2.zero;
        rectTransform.offsetMax = Vector2.zero;
        // Written only here, so the label shows the cost as of Start, e.g. X50.
        costTextField.text = "X" + cost;
    }
    
    private void LateUpdate()
    {
        if (isOpened && Input.GetKeyDown(KeyCode.Escape)) Close();
    }

    public void Open()
    {
        if (GameManager.instance.coins < cost)
        {
            AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
            WatchAdPanel.instance.Open(WatchAdPanel.Source.c_rewarded_shop_close);
            return;
        }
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
        popTween = popUp.DOAnchorPosY(hiddenY, 0.3f).SetEase(Ease.OutBack, 1.05f);
        bg.SetActive(false);
        
        AudioManager.instance.PlaySound(AudioManager.SoundType.swish);
        AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
    }
}
