/*
 * Holds tuning values for ads, cross-promotion, rating prompts and notifications, starting from
 * built-in defaults. Init reads fallback notification texts from Strings.cur, hooks
 * ApplyRemoteSettings to Unity Remote Config's FetchCompleted and starts a fetch. When the fetch
 * succeeds and the config has the key rate_level_index_ios, fetched values replace the defaults
 * and per-language overrides are built; the getters prefer the current language's override.
 * isInited and OnInited signal completion either way.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Unity.RemoteConfig;

public static partial class RemoteConfigController
{
    public static bool isInited { get; private set; } = false;

    private static int showInterstitialAfterLevel = 5;
    private static Dictionary<Strings.Language, int> showInterstitialAfterLevelLangSpecific =
    new Dictionary<Strings.Language, int>();
    public static int showCrossPromoRatio { get; private set; } = 20;
    public static int showCrossPromoAfterLevel { get; private set; } = 5;
    public static int showCrossPromoEveryXLevels { get; private set; } = 3;
    /// <summary>
    /// Returns the default until a successful fetch fills the per-language table.
    /// </summary>
    public static int ShowInterstitialAfterLevel
    {
        get
        {
            if (showInterstitialAfterLevelLangSpecific.ContainsKey(Strings.curLang))
            {
                return showInterstitialAfterLevelLangSpecific[Strings.curLang];
            }
            else
            {
                return showInterstitialAfterLevel;
            }
        }
    }
    /// <summary>
    /// Invoked after every completed fetch, successful or not.
    /// </summary>
    public static UnityEvent OnInited = new UnityEvent();

    /// <summary>
    /// Reads Strings.cur, so the current language's strings must be loaded before this is called.
    /// </summary>
    public static void Init()
    {
        noti_text1 = Strings.cur["noti_text1"];
        noti_text2 = Strings.cur["noti_text2"];
        noti_text3 = Strings.cur["noti_text3"];

        ConfigManager.FetchCompleted += ApplyRemoteSettings;
        ConfigManager.FetchConfigs<UserAttributes, AppAttributes>(new UserAttributes(), new AppAttributes());
    }

    private static int rateAfterLevel = 5;
    private static Dictionary<Strings.Language, int> rateAfterLevelLangSpecific =
    new Dictionary<Strings.Language, int>();
    private static int noti_send_every_x_days = 1;
    private static string noti_text1 = string.Empty;
    private static string noti_text2 = string.Empty;
    private static string noti_text3 = string.Empty;

    /// <summary>
    /// Re-reads the texts for the current language on each call, so a language change after the
    /// fetch is picked up; a missing key keeps the text already held.
    /// </summary>
    public static string GetNotificationText()
    {
        if (ConfigManager.appConfig != null && ConfigManager.appConfig.HasKey("rate_level_index_ios"))
        {
            noti_text1 = ConfigManager.appConfig.GetString("noti_text1_" + Strings.curLang, noti_text1);
            noti_text2 = ConfigManager.appConfig.GetString("noti_text2_" + Strings.curLang, noti_text2);
            noti_text3 = ConfigManager.appConfig.GetString("noti_text3_" + Strings.curLang, noti_text3);
        }

        // The integer Range excludes its upper bound, so val is 1, 2 or 3.
        int val = Random.Range(1, 4);

        string dataToReturn;

        if (val == 1)
            dataToReturn = noti_text1;
        else if (val == 2)
            dataToReturn = noti_text2;
        else
            dataToReturn = noti_text3;

        return dataToReturn;
    }

    public static int GetRateAfterLevel()
    {
        if (rateAfterLevelLangSpecific.ContainsKey(Strings.curLang))
        {
            return rateAfterLevelLangSpecific[Strings.curLang];
        }
        else
        {
            return rateAfterLevel;
        }
    }

    public static int GetSendNotificationEveryXDays()
    {
        return noti_send_every_x_days;
    }

    private static void ApplyRemoteSettings(ConfigResponse configResponse)
    {
        // Unless the status is Success and the key is present, every value stays as it was.
        if (ConfigManager.appConfig != null && ConfigManager.appConfig.HasKey("rate_level_index_ios") && configResponse.status == ConfigRequestStatus.Success)
        {
            rateAfterLevel = ConfigManager.appConfig.GetInt("rate_level_index_android", rateAfterLevel);
            noti_send_every_x_days = ConfigManager.appConfig.GetInt("noti_send_every_x_days", noti_send_every_x_days);
            noti_text1 = ConfigManager.appConfig.GetString("noti_text1_" + Strings.curLang, noti_text1);
            noti_text2 = ConfigManager.appConfig.GetString("noti_text2_" + Strings.curLang, noti_text2);
            noti_text3 = ConfigManager.appConfig.GetString("noti_text3_" + Strings.curLang, noti_text3);
            showCrossPromoRatio = ConfigManager.appConfig.GetInt("show_cross_promo_ratio", showCrossPromoRatio);
            showCrossPromoAfterLevel = ConfigManager.appConfig.GetInt("show_cross_promo_after_level", showCrossPromoAfterLevel);
            showCrossPromoEveryXLevels = ConfigManager.appConfig.GetInt("show_cross_promo_every_x_levels", showCrossPromoEveryXLevels);
            showInterstitialAfterLevel = ConfigManager.appConfig.GetInt("show_interstitial_after_level", showInterstitialAfterLevel);

            // Cleared first because Dictionary.Add throws on a key already present, which a second
            // fetch would hit.
            showInterstitialAfterLevelLangSpecific.Clear();
            rateAfterLevelLangSpecific.Clear();

            // Keys use the enum name, e.g. show_interstitial_after_level_TR; a language with no
            // key inherits the global value set just above, such as 4 if
            // show_interstitial_after_level is 4.
            foreach (Strings.Language lang in System.Enum.GetValues(typeof(Strings.Language)))
            {
                showInterstitialAfterLevelLangSpecific.Add(lang, ConfigManager.appConfig.GetInt("show_interstitial_after_level_" + lang, showInterstitialAfterLevel));
                rateAfterLevelLangSpecific.Add(lang, ConfigManager.appConfig.GetInt("rate_level_index_android_" + lang, rateAfterLevel));
            }
        }
        // Set even when nothing was applied, so waiting code carries on with defaults.
        isInited = true;
        OnInited?.Invoke();
    }
}
