/*
 * Keeps player progress, coins and time-limited offers in PlayerPrefs, and drives scene navigation
 * for a level-based game as one persistent singleton. Awake keeps the first instance alive across
 * scene loads and restores the stored values. Start and OnApplicationPause try to open the bulb or
 * daily gift panels on a timed schedule. Level indexes map through Strings.levels to scene names,
 * and a localized scene is preferred when it is in the build. Rewarded ads are routed by storing
 * the requested RewardedType before showing the ad. The completion callback then dispatches on
 * that stored type.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    bool isBannerHidden = true;

    [Header("References")]
    [SerializeField] CrossPromoController crossPromoController;

    [Header("Prefabs")]
    public AutoDestroySelf correctPrefab;
    public AutoDestroySelf wrongPrefab;
    public AudioMixerGroup soundMixer;

    /// <summary>
    /// Serializable dictionary subclasses, so the language-to-font and font-to-material maps can be
    /// filled in the inspector.
    /// </summary>
    [Serializable]
    public class Language_Font_Dictionary : RotaryHeart.Lib.SerializableDictionary.SerializableDictionaryBase<Strings.Language, TMP_FontAsset> { }
    public Language_Font_Dictionary fontsBold = new Language_Font_Dictionary();
    public Language_Font_Dictionary fontsregular = new Language_Font_Dictionary();

    [Serializable]
    public class Font_FontMaterial_Dictionary : RotaryHeart.Lib.SerializableDictionary.SerializableDictionaryBase<TMP_FontAsset, FontMaterial> { }
    [Serializable]
    public class FontMaterial
    {
        public TMP_FontAsset font;
        public Material material;
    }
    public Font_FontMaterial_Dictionary fontMaps = new Font_FontMaterial_Dictionary();

    public int bonusCounter;

    /// <summary>
    /// Backing value for coins. Writes go through the property, which persists the value and raises
    /// DataChangedEvent.
    /// </summary>
    private int _coins;
    /// <summary>
    /// The event argument is the name of the value that changed, either "coins" or
    /// "lastUnlockedLevel", so one listener can filter by name.
    /// </summary>
    public UnityEvent<string> DataChangedEvent = new StringEvent();

    public int currentLevel;
    private int _lastUnlockedLevel;
    /// <summary>
    /// Scene names pushed before each navigation away from a scene.
    /// </summary>
    private Stack<string> previousLevels = new Stack<string>();

    public static GameManager instance;

    private List<int> firebaseConversationLevels = new List<int> { 5, 10, 20, 50, 100, 150, 200, 250 };
    private List<int> facebookConversationLevels = new List<int> { 20, 50, 100, 150, 200, 250 };
    private Dictionary<int, string> adjustConversationLevels = new Dictionary<int, string>
    {
        { 20, "ADJUST_EVENT_TOKEN_20" },
        { 35, "ADJUST_EVENT_TOKEN_35" },
        { 50, "ADJUST_EVENT_TOKEN_50" },
        { 100, "ADJUST_EVENT_TOKEN_100" },
        { 150, "ADJUST_EVENT_TOKEN_150" },
        { 200, "ADJUST_EVENT_TOKEN_200" },
        { 250, "ADJUST_EVENT_TOKEN_250" },
        { 10, "ADJUST_EVENT_TOKEN_10" }
    };


    /// <summary>
    /// Each time-limited flag compares a stored expiry with local time. A key that was never set
    /// reads as DateTime.MinValue, so the flag is off.
    /// </summary>
    public static bool IsTempVIP()
    {
        return PlayerPrefsExtended.GetDateTime("temp_vip_until", DateTime.MinValue) > DateTime.Now;
    }
    public static bool IsTemp50Sale()
    {
        return PlayerPrefsExtended.GetDateTime("hint_sale50_until", DateTime.MinValue) > DateTime.Now;
    }

    public static bool IsTemp20Sale()
    {
        return PlayerPrefsExtended.GetDateTime("hint_sale20_until", DateTime.MinValue) > DateTime.Now;
    }

    public static bool IsTemp10Sale()
    {
        return PlayerPrefsExtended.GetDateTime("hint_sale10_until", DateTime.MinValue) > DateTime.Now;
    }


    static int TotalWithdrawnOfferwallCredits
    {
        get
        {
            return PlayerPrefs.GetInt("TotalWithdrawnOfferwallCredits");
        }
        set
        {
            PlayerPrefs.SetInt("TotalWithdrawnOfferwallCredits", value);
        }
    }

    //Give gift notification wait to open event 
    public bool isNotificationBulbGiftWaitingToBeOpen  
    {
        get
        {
            // Defaults to DateTime.MaxValue, so an unset key means the gift is not waiting.
            // GiveNotificationGift writes MaxValue again after opening the gift, which switches
            // this off.
            return DateTime.Now > PlayerPrefsExtended.GetDateTime("give_bulb_gift_at", DateTime.MaxValue);
        }
    }

    public static bool DailyGiftReady()
    {
        return DateTime.Now > PlayerPrefsExtended.GetDateTime("give_daily_gift_at", DateTime.MaxValue);
    }

    public static void SetDailyGiftTomorrow()
    {
        // Sets the due time to exactly one day after the call, in local time, so the gift becomes
        // ready 24 hours later.
        PlayerPrefsExtended.SetDateTime("give_daily_gift_at", DateTime.Now + TimeSpan.FromDays(1));
    }

    public bool CanShowCrossPromo()
    {
        int randomInt;
        // The 0–99 bucket is drawn once and persisted, so a player stays in the same cohort across
        // launches. With a ratio of 30, only buckets 0–29 ever qualify.
        if (PlayerPrefs.HasKey("cross_promo_id"))
        {
            randomInt = PlayerPrefs.GetInt("cross_promo_id");
        }
        else
        {
            randomInt = UnityEngine.Random.Range(0, 100);
            PlayerPrefs.SetInt("cross_promo_id", randomInt);
        }
        // Example: with after-level 10 and every-X 5, levels 10, 15 and 20 return true. Level 9
        // fails the non-negative check, and level 12 fails the remainder check.
        return
            randomInt < RemoteConfigController.showCrossPromoRatio &&
            currentLevel - RemoteConfigController.showCrossPromoAfterLevel >= 0 &&
            (currentLevel - RemoteConfigController.showCrossPromoAfterLevel) % RemoteConfigController.showCrossPromoEveryXLevels == 0;
    }

    public bool CanShowRemoveAds()
    {
        if (ShopPanel.dontShowAds) return false;

        int randomInt;
        if (PlayerPrefs.HasKey("cross_promo_id"))
        {
            randomInt = PlayerPrefs.GetInt("cross_promo_id");
        }
        else
        {
            randomInt = UnityEngine.Random.Range(0, 100);
            PlayerPrefs.SetInt("cross_promo_id", randomInt);
        }
        // Shares the cross-promo bucket and thresholds but requires remainder 1, so with every-X 5
        // it fires at levels 11, 16 and 21. With every-X 1 the remainder is always 0, so this
        // returns false.
        return
            randomInt < RemoteConfigController.showCrossPromoRatio &&
            currentLevel - RemoteConfigController.showCrossPromoAfterLevel >= 0 &&
            (currentLevel - RemoteConfigController.showCrossPromoAfterLevel) % RemoteConfigController.showCrossPromoEveryXLevels == 1;
    }

    public static void WinGame(Transform parent, float wait = 1.5f)
    {
        // Uses the parent's first MonoBehaviour to run the delay, then spawns correctPrefab under
        // the parent and calls WinOnDestroyed on it.
        parent.GetComponent<MonoBehaviour>().WaitAndDo(wait, () =>
        {
            Instantiate(instance.correctPrefab, parent).WinOnDestroyed();
        });
    }

    public static bool hintOrAdPanelOn
    {
        get
        {
            // Update ignores Escape while any of these panels reports itself open, so the panel
            // handles Escape instead.
            return ShowHintPanel.isOpened || WatchAdPanel.isOpened || DailyGiftPanel.isOpened || SkipLevelPanel.isOpened || NotificationBulbGiftPanel.isOpened || SelectLanguagePanel.isOpened;
        }
    }

    public List<int> currentLanguageLevelList
    {
        get
        {
            return Strings.levels;
        }
    }

    public int coins
    {
        get
        {
            return _coins;
        }
        set
        {
            _coins = value;
            // Every assignment is persisted immediately, including compound updates such as the +=
            // 25 reward.
            PlayerPrefs.SetInt("coins", value);
            DataChangedEvent?.Invoke("coins");
        }
    }
    public int currentLevelLocal
    {
        get
        {
            // currentLevel is an index into Strings.levels, and the entry at that index is the
            // number used in the scene name.
            return currentLanguageLevelList[currentLevel];
        }
    }
    public int lastUnlockedLevel
    {
        get
        {
            return _lastUnlockedLevel;
        }
        set
        {
            _lastUnlockedLevel = value;
            // The stored value only ever grows, while the in-memory value can be lowered, for
            // example by InitLevelList's clamp.
            if (PlayerPrefs.GetInt("lastUnlockedLevel", 0) < value)
            {
                PlayerPrefs.SetInt("lastUnlockedLevel", value);
            }
            DataChangedEvent?.Invoke("lastUnlockedLevel");
        }
    }

    private void Awake()
    {
        // A second copy, for example from reloading the scene that holds this object, destroys
        // itself before any initialization or persistence runs.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }


        DontDestroyOnLoad(gameObject);

        NotificationController.Init();
        RemoteConfigController.Init();

        // Notifications are rescheduled once remote config has loaded and again on every language
        // change.
        RemoteConfigController.OnInited.AddListener(() =>
        {
            NotificationController.SetNotification();
        });

        Strings.LanguageChangedEvent.AddListener(() =>
        {
            NotificationController.SetNotification();
        });

        VIPPanel.SetSubscriptionDataOffline();


        // A new player starts with 50 coins.
        coins = PlayerPrefs.GetInt("coins", 50);
        bonusCounter = -2;
        currentLevel = PlayerPrefs.GetInt("currentLevel", 0);

        // Runs after currentLevel is read so that the stored index gets clamped to the current
        // language's level list.
        InitLevelList();

    }

    private void Start()
    {
        Application.targetFrameRate = 60;

        InitCrossPromo();

        // The gift is tried now and again after 2, 4, 8 and 10 seconds, opening only when a
        // rewarded ad is ready. The 15-second attempt passes force and opens regardless.
        GiveNotificationGift(false);
        this.WaitAndDo(2, () => GiveNotificationGift(false));
        this.WaitAndDo(4, () => GiveNotificationGift(false));
        this.WaitAndDo(8, () => GiveNotificationGift(false));
        this.WaitAndDo(10, () => GiveNotificationGift(false));
        this.WaitAndDo(15, () => GiveNotificationGift(true));

        WeeklyManager.Init();


        NotificationController.GetNotificationCallbackData();


    }

    private void InitCrossPromo()
    {
        crossPromoController.gameObject.SetActive(true);
    }

    void GiveNotificationGift(bool force)
    {
        if (NotificationBulbGiftPanel.supportedLanguages.Contains(Strings.curLang) && isNotificationBulbGiftWaitingToBeOpen)
        {
            if (force || instance.IsRewardedReady())
            {
                NotificationBulbGiftPanel.instance.Open();

                // Writing MaxValue makes isNotificationBulbGiftWaitingToBeOpen false, so later
                // timed calls skip this branch. The return also stops the daily gift from opening
                // on the same call.
                PlayerPrefsExtended.SetDateTime("give_bulb_gift_at", DateTime.MaxValue);
                NotificationController.SetBulbGiftNotification();
                SetDailyGiftTomorrow();
                return;
            }
        }

        // The isOpened check keeps the later timed attempts from reopening a daily gift panel that
        // is already showing.
        if (DailyGiftPanel.supportedLanguages.Contains(Strings.curLang) && DailyGiftReady() && !DailyGiftPanel.isOpened)
        {
            if (force || instance.IsRewardedReady())
            {
                DailyGiftPanel.instance.Open();
            }
        }

    }

    public void OnDestroy()
    {

    }



    private void Update()
    {
        // Back navigation depends on the scene name. "StartScreen" quits, a weekly level returns
        // to the start screen, and a name such as "Level12" opens the previous index. "Levels" and
        // a bare "Level" fall through to reopening the current index.
        if (Input.GetKeyDown(KeyCode.Escape) && !hintOrAdPanelOn)
        {
            string n = SceneManager.GetActiveScene().name;
            if (n == "StartScreen") Quit();
            else if (n == "OtherGames") SceneManager.LoadSceneAsync("Settings");
            else if (WeeklyManager.IsThisWeeklyLevel()) OpenLevel(0);
            else if (n != "Levels" && n.Length > "Level".Length && n.Substring(0, "Level".Length) == "Level") OpenLevel(currentLevel - 1);
            else OpenLevel(currentLevel);
        }
    }


    public void InitLevelList()
    {
        // Clamps to the last valid index. Example: a 30-entry list with a stored 40 gives 29.
        currentLevel = Mathf.Min(currentLevel, currentLanguageLevelList.Count - 1);
        // A player with no stored value starts with level 1 unlocked.
        lastUnlockedLevel = PlayerPrefs.GetInt("lastUnlockedLevel", 1);
        lastUnlockedLevel = Mathf.Min(lastUnlockedLevel, currentLanguageLevelList.Count - 1);
    }

    public void OpenSettingsPanel()
    {
        previousLevels.Push(SceneManager.GetActiveScene().name);
        SceneManager.LoadSceneAsync("Settings");
    }
    public void OpenShopPanel()
    {
        previousLevels.Push(SceneManager.GetActiveScene().name);
        SceneManager.LoadSceneAsync("Shop");
    }
    public void OpenLevelsPanel()
    {
        previousLevels.Push(SceneManager.GetActiveScene().name);
        SceneManager.LoadSceneAsync("Levels");
    }

    public void OpenLevel(int levelIndex)
    {
        WeeklyManager.currentLevel = -1;

        // Negative indexes become 0 and load the start screen. This happens, for example, when
        // Escape asks for currentLevel - 1 at level 0.
        levelIndex = Mathf.Max(0, levelIndex);


        string n = SceneManager.GetActiveScene().name;
        // "NextLevel" is not pushed, because LevelPassed already pushed the level scene before
        // loading it.
        if (n != "NextLevel") previousLevels.Push(n);

        currentLevel = levelIndex;

        if (lastUnlockedLevel < levelIndex)
        {
            lastUnlockedLevel = levelIndex;
        }

        if (levelIndex == 0)
        {
            SceneManager.LoadSceneAsync("StartScreen");
        }
        else
        {
            // Example: with list [0, 3, 7], index 2 and language AR, "Level7_AR" is tried first
            // and "Level7" is the fallback. An index past the end uses the last entry.
            string scene = "Level" + currentLanguageLevelList[Mathf.Min(levelIndex, currentLanguageLevelList.Count - 1)].ToString();
            string localScene = scene + "_" + Strings.curLang.ToString();

            string levelStartedEventName = "Level_Started_" + Strings.curLang.ToString();

            Analytics.CustomEvent(levelStartedEventName, new Dictionary<string, object>
            {
                { "Level", currentLevel }
            });

            if (Application.CanStreamedLevelBeLoaded(localScene))
                SceneManager.LoadSceneAsync(localScene);
            else
                SceneManager.LoadSceneAsync(scene);
        }

        // The handler runs on the next sceneLoaded event and removes itself, so it fires once per
        // OpenLevel call.
        SceneManager.sceneLoaded += LevelOpenedThroughShop;
    }

    void LevelOpenedThroughShop(Scene arg0, LoadSceneMode arg1)
    {
        SceneManager.sceneLoaded -= LevelOpenedThroughShop;
        // The shop flag is consumed once: the ad panel opens and the flag is cleared.
        if (ShopPanel.shopOpenedShowAd)
        {
            WatchAdPanel.instance?.Open(WatchAdPanel.Source.c_rewarded_shop_close);
            ShopPanel.shopOpenedShowAd = false;
        }
    }

    public void OpenRateLevel()
    {
        // Example: a remote rate-after value of 10 sets currentLevel to 11 and unlocks up to 11.
        currentLevel = RemoteConfigController.GetRateAfterLevel() + 1;
        if (lastUnlockedLevel < currentLevel)
        {
            lastUnlockedLevel = currentLevel;
        }
        SceneManager.LoadSceneAsync("LevelRate");
    }

    public void OpenBonusScene()
    {
        SceneManager.LoadSceneAsync("BonusScreen");
    }

    public void OpenWheelScene()
    {
        SceneManager.LoadSceneAsync("WheelScreen");
    }

    public void LevelPassed()
    {
        previousLevels.Push(SceneManager.GetActiveScene().name);


        string levelCompletedEventName = "Level_Completed_" + Strings.curLang.ToString();

        Analytics.CustomEvent(levelCompletedEventName, new Dictionary<string, object>
        {
            { "Level", currentLevel }
        });

        // Completing a level clears any earlier skip mark for it.
        SetLevelNotSkipped(currentLevel);

        // Example: finishing index 7 guarantees that index 8 is unlocked.
        if (lastUnlockedLevel < currentLevel + 1)
        {
            lastUnlockedLevel = currentLevel + 1;
        }
        SceneManager.LoadSceneAsync("NextLevel");
    }

    public void SkipLevel()
    {
        SetLevelSkipped(currentLevel);
        OpenLevel(currentLevel + 1);
    }

    public enum RewardedType
    {
        normal,
        weekly,
        wheel,
        notif,
        daily
    }

    /// <summary>
    /// Static and set by ShowRewarded just before the ad is shown. RewardedWatched reads it when
    /// AdNetwork invokes the callback.
    /// </summary>
    static RewardedType lastRewardedType;
    public UnityEvent RewardedWatchedEvent = new UnityEvent();

    public void RewardedWatched()
    {
        if (lastRewardedType == RewardedType.weekly)
        {
            RewardedWatchedEvent?.Invoke();
            return;
        }
        if (lastRewardedType == RewardedType.normal)
        {
            if (BonusPanel.instance != null)
            {
                BonusPanel.instance.AdWatched();
            }
            else
            {
                AudioManager.instance.PlaySound(AudioManager.SoundType.getCouns);
                // Outside the bonus panel, a watched normal rewarded ad plays the coin sound and
                // grants 25 coins.
                coins += 25;
            }
            return;
        }
        if (lastRewardedType == RewardedType.wheel)
        {
            WheelPanel.instance.Spin();
            return;
        }
        if (lastRewardedType == RewardedType.notif)
        {
            if (NotificationBulbGiftPanel.instance != null)
            {
                NotificationBulbGiftPanel.instance.GiveGift(true);
            }
            return;
        }
        if (lastRewardedType == RewardedType.daily)
        {
            if (DailyGiftPanel.instance != null)
            {
                DailyGiftPanel.instance.GiveGift(true);
            }
            return;
        }
    }

    public bool IsLevelSkipped(int levelIndex)
    {
        // Keys take the form "skipped" plus the index, for example "skipped12". A value of 1 means
        // skipped, and 0 or a missing key means not skipped.
        return PlayerPrefs.GetInt("skipped" + levelIndex, 0) == 1;
    }

    public bool IsRewardedReady()
    {
        return AdNetwork.IsRewardedReady();
    }


    public int totalRewardedAdWatched
    {
        get
        {
            return PlayerPrefs.GetInt("totalRewardedAdWatched", 0);
        }
        set
        {
            PlayerPrefs.SetInt("totalRewardedAdWatched", value);
        }
    }


    public void ShowRewarded(RewardedType type)
    {
        lastRewardedType = type;
        AdNetwork.ShowRewarded(RewardedWatched);
    }

    public void ShowInterstital()
    {

    }

    void SetLevelSkipped(int levelIndex)
    {
        PlayerPrefs.SetInt("skipped" + levelIndex, 1);
    }
    void SetLevelNotSkipped(int levelIndex)
    {
        PlayerPrefs.SetInt("skipped" + levelIndex, 0);
    }

    public static void Quit()
    {
        using AndroidJavaClass unity_player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        using AndroidJavaObject activity = unity_player.GetStatic<AndroidJavaObject>("currentActivity");
        // Moves the Android activity's task to the background through the Java player class,
        // rather than ending the process.
        activity.Call<bool>("moveTaskToBack", true);
    }

    public static DeviceOrientation orientation
    {
        get
        {
            return Input.deviceOrientation;
        }
    }

    private void OnApplicationPause(bool pause)
    {
        // Notifications are rescheduled on both pause and resume.
        NotificationController.SetNotification();

        // Every pause moves the daily gift to one day from now; a resume first checks whether it is due.
        if (pause) SetDailyGiftTomorrow();

        if (!pause)
        {
            GiveNotificationGift(false);
        }
        if (!pause)
        {
            NotificationController.GetNotificationCallbackData();
        }
    }
}
