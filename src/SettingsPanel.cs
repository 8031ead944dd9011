/*
 * Drives the settings screen. Awake paints each on/off button pair from the current audio and
 * notification state and wires the clicks that flip it; the public methods are button targets. The
 * social-page and share actions set a clicked flag and clear leftApp. OnApplicationPause then sets
 * leftApp, and on the next resume it pays a one-time coin bonus recorded in PlayerPrefs. ShopPanel
 * reads and writes the same keys, so a bonus claimed on either screen is gone on both.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SettingsPanel : MonoBehaviour
{
    [Header("References")]
    [SerializeField] private GameObject otherGamesButton = default;
    [SerializeField] private GameObject restoreButton = default;
    [SerializeField] private Button soundOnButton = default;
    [SerializeField] private Button soundOffButton = default;
    [SerializeField] private Button musicOnButton = default;
    [SerializeField] private Button musicOffButton = default;
    [SerializeField] private Button notificationOnButton = default;
    [SerializeField] private Button notificationOffButton = default;
    [SerializeField] private GameObject facebookBonusIcon = default;
    [SerializeField] private GameObject instagramkBonusIcon = default;
    [SerializeField] private GameObject shareBonusIcon = default;
    [SerializeField] private TMPro.TextMeshProUGUI languageValueTextField = default;
    public Button privacyPolicyButton = default;
    public Button termsOfUseButton = default;

    [Header("Prefabs")]
    [SerializeField] private Sprite onButtonEnabledSprite = default;
    [SerializeField] private Sprite onButtonDisabledSprite = default;
    [SerializeField] private Sprite offButtonEnabledSprite = default;
    [SerializeField] private Sprite offButtonDisabledSprite = default;

    /// <summary>
    /// The clicked flags record which outward action is waiting for the next resume. leftApp is
    /// cleared by those actions and set by any pause or resume, which lets the delayed fallbacks
    /// tell whether the app was left.
    /// </summary>
    private bool faceClicked, instaClicked, shareClicked, leftApp;

    /// <summary>
    /// Reads 1 when the key was never written, so notifications count as on until the player turns
    /// them off.
    /// </summary>
    public static bool IsNotificationsOn => PlayerPrefs.GetInt("notifications_on", 1) == 1;

    private void Awake()
    {
        restoreButton.SetActive(false);
        // Shown only when the loaded string table has this key.
        otherGamesButton.SetActive(Strings.cur.ContainsKey("settings_try_our_other_games"));
        // Each pair shows exactly one enabled sprite: with sound on, the on button gets the
        // enabled sprite and the off button the disabled one, and the reverse when it is off.
        soundOnButton.image.sprite = AudioManager.instance.SoundOn ? onButtonEnabledSprite : onButtonDisabledSprite;
        soundOffButton.image.sprite = AudioManager.instance.SoundOn ? offButtonDisabledSprite : offButtonEnabledSprite;
        musicOnButton.image.sprite = AudioManager.instance.MusicOn ? onButtonEnabledSprite : onButtonDisabledSprite;
        musicOffButton.image.sprite = AudioManager.instance.MusicOn ? offButtonDisabledSprite : offButtonEnabledSprite;
        notificationOnButton.image.sprite = IsNotificationsOn ? onButtonEnabledSprite : onButtonDisabledSprite;
        notificationOffButton.image.sprite = IsNotificationsOn ? offButtonDisabledSprite : offButtonEnabledSprite;

        // Each toggle requests the click sound before changing the setting, so the click follows
        // the old setting. It then repaints both buttons of its pair directly rather than
        // re-reading the setting.
        soundOnButton.onClick.AddListener(() =>
        {
            AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
            AudioManager.instance.SetSoundOn(true);
            soundOnButton.image.sprite = onButtonEnabledSprite;
            soundOffButton.image.sprite = offButtonDisabledSprite;
        });
        soundOffButton.onClick.AddListener(() =>
        {
            AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
            AudioManager.instance.SetSoundOn(false);
            soundOnButton.image.sprite = onButtonDisabledSprite;
            soundOffButton.image.sprite = offButtonEnabledSprite;
        });
        musicOnButton.onClick.AddListener(() =>
        {
            AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
            AudioManager.instance.SetMusicOn(true);
            musicOnButton.image.sprite = onButtonEnabledSprite;
            musicOffButton.image.sprite = offButtonDisabledSprite;
        });
        musicOffButton.onClick.AddListener(() =>
        {
            AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
            AudioManager.instance.SetMusicOn(false);
            musicOnButton.image.sprite = onButtonDisabledSprite;
            musicOffButton.image.sprite = offButtonEnabledSprite;
        });
        
        notificationOnButton.onClick.AddListener(() =>
        {
            AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
            // The preference is stored before scheduling; the off handler likewise stores 0 and
            // then cancels everything pending.
            PlayerPrefs.SetInt("notifications_on", 1);
            NotificationController.SetNotification();
            notificationOnButton.image.sprite = onButtonEnabledSprite;
            notificationOffButton.image.sprite = offButtonDisabledSprite;
        });
        notificationOffButton.onClick.AddListener(() =>
        {
            AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
            PlayerPrefs.SetInt("notifications_on", 0);
            NotificationController.CancelAllNotifications();
            notificationOnButton.image.sprite = onButtonDisabledSprite;
            notificationOffButton.image.sprite = offButtonEnabledSprite;
        });
        
        // Only the key's presence matters, not its value; an icon stays visible until a claim
        // writes its key.
        if(PlayerPrefs.HasKey("facebookClaimed")) facebookBonusIcon.SetActive(false);
        if(PlayerPrefs.HasKey("instagramClaimed")) instagramkBonusIcon.SetActive(false);
        if(PlayerPrefs.HasKey("shareClaimed")) shareBonusIcon.SetActive(false);

        // Always filled from the settings_english entry of whichever table is loaded, through
        // SetText so the language's font applies.
        Strings.SetText(languageValueTextField, Strings.cur["settings_english"]);
        
        privacyPolicyButton.onClick.AddListener(() => Application.OpenURL("https://www.samplepuzzle.example/privacy.html"));
        termsOfUseButton.onClick.AddListener(() => Application.OpenURL("https://www.samplepuzzle.example/terms.html"));
    }


    public void OpenOtherGames()
    {
        AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
        SceneManager.LoadSceneAsync("OtherGames");
    }

    public void OpenFacebook()
    {
        // Arms the bonus for the next resume and clears leftApp, so the fallback below sees only
        // pauses that happen after this click.
        faceClicked = true;
        leftApp = false;
        Application.OpenURL("fb://page/000000000000000");
        // If one second later no pause or resume has set leftApp, the app link evidently did not
        // leave the app, and the web page is opened instead.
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
    
    public void Share()
    {
        // Unlike the social links there is no fallback; the bonus depends only on a resume
        // happening while shareClicked is set.
        shareClicked = true;
        leftApp = false;
        var link = "http://get.samplepuzzle.example/share";
        // The link fills the {0} placeholder of the localized share text.
        var shareText = string.Format(Strings.cur["settings_share_text"], link);
        new NativeShare().SetText(shareText).SetTitle("Brain Test").Share();
    }
    
    public void Close()
    {
        AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
        GameManager.instance.OpenLevel(GameManager.instance.currentLevel);
    }

    public void SendEmail()
    {
        AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
        string email = "support@samplepuzzle.example";
        string subject = MyEscapeURL("FEEDBACK/SUGGESTION for BRAIN TEST");
        // settings_email_text receives the device model as {0}, the operating system as {1} and
        // the app version as {2}.
        string body = MyEscapeURL(string.Format(Strings.cur["settings_email_text"], SystemInfo.deviceModel,
            SystemInfo.operatingSystem, Application.version));
        // Subject and body are escaped separately, so the '?' and '&' that join them stay
        // unescaped while any '&', '?' or '#' inside them is escaped.
        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
    }

    /// <summary>
    /// Percent-encodes everything, spaces included: FEEDBACK/SUGGESTION for BRAIN TEST becomes
    /// FEEDBACK%2FSUGGESTION%20for%20BRAIN%20TEST.
    /// </summary>
    private string MyEscapeURL(string url)
    {
        return Uri.EscapeDataString(url);
    }

    private void OnApplicationPause(bool pause)
    {
        leftApp = true;
        // Rewards are settled only on resume, and the else-if chain handles one flag per resume.
        // If both social flags are set, the first is paid and cleared now, and the second waits
        // for a later resume.
        if (!pause)
        {
            if (faceClicked)
            {
                faceClicked = false;
                // The flag is cleared even when the key already exists, so a repeat visit pays
                // nothing. The key and the hidden icon make the 50 coins a one-time grant.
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
            else if (shareClicked)
            {
                shareClicked = false;
                if (!PlayerPrefs.HasKey("shareClaimed"))
                {
                    // Sharing pays 25 coins, once per key like the social bonuses.
                    GameManager.instance.coins += 25;
                    PlayerPrefs.SetInt("shareClaimed", 1);
                    shareBonusIcon.SetActive(false);
                }
            }
        }
    }
}
