/*
 * Runs the shop screen and holds static ad switches. dontShowAds is true once ads are bought or
 * either VIP check passes; shopOpenedShowAd is raised each time the shop starts and lowered by the
 * purchase methods here. Start greys out what is already owned and hides claimed bonus icons. The
 * social buttons and OnApplicationPause repeat the settings screen's one-time 50-coin bonuses
 * under the same PlayerPrefs keys, so a claim on either screen counts for both.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public class ShopPanel : MonoBehaviour
{
    [SerializeField] private GameObject facebookBonusIcon = default;
    [SerializeField] private GameObject instagramkBonusIcon = default;
    [SerializeField] private Button vipButton = default;
    [SerializeField] private Button removeAdsButton = default;
    [SerializeField] private Button offerwallButtun = default;
    [SerializeField] private TextMeshProUGUI removeAdsTextField = default;
    [SerializeField] private VIPPanel VIPPanel = default;
    [SerializeField] private GameObject offerwallButton = default;
    
    /// <summary>
    /// Same roles as on the settings screen: the clicked flags wait for the next resume, and
    /// leftApp records whether any pause or resume happened since the click.
    /// </summary>
    private bool faceClicked, instaClicked, leftApp;

    public static UnityEvent AdsRemovedEvent = new UnityEvent();

    public static bool removeAdsBought => PlayerPrefs.GetInt("AdsRemoved", 0) == 1;
    /// <summary>
    /// global::VIPPanel names the type, not the serialized field of the same name declared above.
    /// </summary>
    public static bool dontShowAds => removeAdsBought || global::VIPPanel.IsVIP || GameManager.IsTempVIP();
    public static bool shopOpenedShowAd = false;

    private Dictionary<PurchaseType, string> adjustPurchaseIds = new Dictionary<PurchaseType, string>()
    {
        {PurchaseType.Coins1000, "ADJUST_TOKEN_COINS_1000"},
        {PurchaseType.Coins250, "ADJUST_TOKEN_COINS_250"},
        {PurchaseType.Coins2500, "ADJUST_TOKEN_COINS_2500"},
        {PurchaseType.Coins500, "ADJUST_TOKEN_COINS_500"},
        {PurchaseType.RemoveAds, "ADJUST_TOKEN_REMOVE_ADS"},
    };

	private void Awake () 
	{
	}

    private void Start()
    {
        if(PlayerPrefs.HasKey("facebookClaimed")) facebookBonusIcon.SetActive(false);
        if(PlayerPrefs.HasKey("instagramClaimed")) instagramkBonusIcon.SetActive(false);
        if (removeAdsBought)
        {
            removeAdsButton.interactable = false;
            Strings.SetText(removeAdsTextField, Strings.cur["shop_purchased"]);
        }
        if (global::VIPPanel.IsVIP) vipButton.interactable = false;
        
        // VIP can also be bought while the shop is open, so the button is disabled again when the
        // purchase event fires.
        VIPPanel.PurchasedEvent.AddListener(() =>
        {
            vipButton.interactable = false;
        });
        
        shopOpenedShowAd = true;
    }

    public void PlayClickSound()
    {
        AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
    }

    public void OpenVIPPanel()
    {
        global::VIPPanel.instance.Open();
    }

    public void Close()
    {
        AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
        GameManager.instance.OpenLevel(GameManager.instance.currentLevel);
    }
    
    public void PurchasedRemoveAds()
    {
        // The stored flag makes removeAdsBought and dontShowAds true from now on. The button and
        // label are updated here because Start checks them only once.
        PlayerPrefs.SetInt("AdsRemoved", 1);
        removeAdsButton.interactable = false;
        Strings.SetText(removeAdsTextField, Strings.cur["shop_purchased"]);
        AdsRemovedEvent?.Invoke();
        
        shopOpenedShowAd = false;
    }

    public void PurchaseCoins(int coins)
    {
        // Adds the given amount unchanged; the caller picks the pack size.
        GameManager.instance.coins += coins;
        
        shopOpenedShowAd = false;
    }

    public void ReportPurchaseToAdjust(PurchaseType purchaseType)
    {
    }

    public enum PurchaseType
    {
        RemoveAds,
        Coins250,
        Coins500,
        Coins1000,
        Coins2500
    }
    
    public void OpenFacebook()
    {
        faceClicked = true;
        leftApp = false;
        Application.OpenURL("fb://page/000000000000000");
        // If one second later no pause or resume has set leftApp, the web page is opened as a
        // fallback.
        this.WaitAndDo(1f, () =>
        {
            if (!leftApp) Application.OpenURL("https://www.facebook.com/samplepuzzlegames");
        });
    }
    
    public void OpenInstagram()
    {
        instaClicked = true;
        leftApp = false;
        Application.OpenURL("instagram://user?username=samplepuzzlegames");
        this.WaitAndDo(1f, () =>
        {
            if (!leftApp) Application.OpenURL("https://www.instagram.com/samplepuzzlegames/");
        });
    }

    private void OnApplicationPause(bool pause)
    {
        leftApp = true;
        if (!pause)
        {
            if (faceClicked)
            {
                faceClicked = false;
                if (!PlayerPrefs.HasKey("facebookClaimed"))
                {
                    GameManager.instance.coins += 50;
                    PlayerPrefs.SetInt("facebookClaimed", 1);
                    facebookBonusIcon.SetActive(false);
                }
            }
            else if (instaClicked)
            {
                instaClicked = false;
                if (!PlayerPrefs.HasKey("instagramClaimed"))
                {
                    GameManager.instance.coins += 50;
                    PlayerPrefs.SetInt("instagramClaimed", 1);
                    instagramkBonusIcon.SetActive(false);
                }
            }
        }
    }
}
