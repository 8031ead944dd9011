/*
 * Exercises settings, social links, the other-games list, notification scheduling, remote config,
 * consent and cross promotion through the test host. OpenSettings registers and opens the settings
 * scene. RunUntil steps frames with short real sleeps for work that completes outside the frame
 * loop, such as requests read from file URLs. Tests that point services at temporary files restore
 * the defaults and delete the files in finally blocks, so later tests see the usual setup.
 */
using System;
using System.IO;
using System.Linq;
using Assets.SimpleAndroidNotifications;
using TMPro;
using Unity.RemoteConfig;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

public class ServicesTests : GameTest
{
    static SettingsPanel OpenSettings()
    {
        EngineHost.RegisterScene("Settings", () => SceneObjects.Make<SettingsPanel>());
        Game.OpenSettingsPanel();
        EngineHost.RunFrames(2);
        return UnityEngine.Object.FindObjectOfType<SettingsPanel>();
    }

    /// <summary>
    /// Runs up to 500 frames with about 2.5 seconds of sleep in total, stopping as soon as done
    /// holds, then fails if it still does not.
    /// </summary>
    static void RunUntil(Func<bool> done)
    {
        for (int i = 0; i < 500 && !done(); i++)
        {
            EngineHost.Frame();
            System.Threading.Thread.Sleep(5);
        }
        Assert.True(done());
    }

    [Fact]
    public void SettingsSwitchesKeepTheirChoiceAndSwapSprites()
    {
        var settings = OpenSettings();
        Assert.False(settings.Field<GameObject>("restoreButton").activeSelf);
        Assert.True(settings.Field<GameObject>("otherGamesButton").activeSelf);
        var soundOn = settings.Field<Button>("soundOnButton");
        var soundOff = settings.Field<Button>("soundOffButton");
        // Each switch pair swaps sprites: the chosen side shows its Enabled sprite and the other
        // side its Disabled one.
        Assert.Equal("onButtonEnabledSprite", soundOn.image.sprite.name);

        Click(soundOff);
        Assert.False(AudioManager.instance.SoundOn);
        Assert.Equal("onButtonDisabledSprite", soundOn.image.sprite.name);
        Assert.Equal("offButtonEnabledSprite", soundOff.image.sprite.name);
        // Music off also mutes the music source.
        Click(settings.Field<Button>("musicOffButton"));
        Assert.False(AudioManager.instance.MusicOn);
        Assert.True(AudioManager.instance.musicSource.mute);

        // Turning notifications off clears every scheduled one, and turning them on rebuilds
        // three.
        Click(settings.Field<Button>("notificationOffButton"));
        Assert.False(SettingsPanel.IsNotificationsOn);
        Assert.Empty(NotificationManager.Scheduled);
        Click(settings.Field<Button>("notificationOnButton"));
        Assert.Equal(3, NotificationManager.Scheduled.Count);

        // A reopened panel shows the saved off choices.
        settings = OpenSettings();
        Assert.Equal("offButtonEnabledSprite", settings.Field<Button>("soundOffButton").image.sprite.name);
        Assert.Equal("offButtonEnabledSprite", settings.Field<Button>("musicOffButton").image.sprite.name);
    }

    [Fact]
    public void SettingsLinksPayTheirBonusOnceAndLeadOn()
    {
        var settings = OpenSettings();
        // As in the shop, the social bonus is paid on the resume after the pause (50 to 100), and
        // its bonus icon hides.
        settings.OpenFacebook();
        EngineHost.RunSeconds(1.1f);
        EngineHost.Pause(true);
        EngineHost.Pause(false);
        Assert.Equal(new[] { "fb://page/000000000000000", "https://www.facebook.com/samplepuzzlegames" }, EngineHost.OpenedUrls);
        Assert.Equal(100, Game.coins);
        Assert.False(settings.Field<GameObject>("facebookBonusIcon").activeSelf);

        // The second page pays 50 (to 150) even with 1.1 seconds spent paused in between.
        settings.OpenInstagram();
        EngineHost.Pause(true);
        EngineHost.RunSeconds(1.1f);
        EngineHost.Pause(false);
        Assert.Equal("instagram://user?username=samplepuzzlegames", EngineHost.OpenedUrls.Last());
        Assert.Equal(150, Game.coins);

        // Share sends a single text. Its 25 bonus comes on resume, and only once.
        settings.Share();
        Assert.EndsWith("来玩这个谜题游戏吧！http://get.samplepuzzle.example/share", NativeShare.Shared.Single());
        EngineHost.Pause(true);
        EngineHost.Pause(false);
        Assert.Equal(175, Game.coins);
        settings.Share();
        EngineHost.Pause(true);
        EngineHost.Pause(false);
        Assert.Equal(175, Game.coins);

        // The feedback email is a mailto URL with a URL-encoded subject and a body.
        settings.SendEmail();
        Assert.StartsWith("mailto:support@samplepuzzle.example?subject=FEEDBACK%2FSUGGESTION%20for%20", EngineHost.OpenedUrls.Last());
        Assert.Contains("&body=", EngineHost.OpenedUrls.Last());
        Click(settings.privacyPolicyButton);
        Click(settings.termsOfUseButton);
        // ^2 and ^1 index from the end, so these are the privacy and terms links in click order.
        Assert.EndsWith("privacy.html", EngineHost.OpenedUrls[^2]);
        Assert.EndsWith("terms.html", EngineHost.OpenedUrls[^1]);

        // The bonus icons stay hidden in a new panel, so the paid state persists.
        settings = OpenSettings();
        Assert.False(settings.Field<GameObject>("facebookBonusIcon").activeSelf);
        Assert.False(settings.Field<GameObject>("instagramkBonusIcon").activeSelf);
        Assert.False(settings.Field<GameObject>("shareBonusIcon").activeSelf);

        // Other games loads its own scene, and closing settings returns to the start screen.
        settings.OpenOtherGames();
        EngineHost.RunFrames(2);
        Assert.Equal("OtherGames", Scene);
        OpenSettings().Close();
        EngineHost.RunFrames(2);
        Assert.Equal("StartScreen", Scene);
    }

    [Fact]
    public void OtherGamesFollowTheLanguageAndThePromoButtonOpensTheStore()
    {
        EngineHost.RegisterScene("OtherGames", () => SceneObjects.Make<OtherGamesPanel>());
        PlayerPrefs.SetInt("lang", (int)Strings.Language.TR);
        UnityEngine.SceneManagement.SceneManager.LoadScene("OtherGames");
        EngineHost.RunFrames(1);
        var panel = UnityEngine.Object.FindObjectOfType<OtherGamesPanel>();
        // With TR the panel hides wp and shows ki, and going back lands on Settings.
        Assert.False(panel.wp.activeSelf);
        Assert.True(panel.ki.activeSelf);
        panel.OpenLink("https://example.org/game");
        Assert.Equal("https://example.org/game", EngineHost.OpenedUrls.Single());
        panel.GoBack();
        EngineHost.RunFrames(1);
        Assert.Equal("Settings", Scene);

        // The promo panel type is found by reflection as the only type ending in PromoPanel with a
        // btn field. It is given a ButtonExtended, and a pointer-down opens a store URL and plays
        // the click sound.
        var promoType = typeof(GameManager).Assembly.GetTypes().Single(t => t.Name.EndsWith("PromoPanel") && t.GetField("btn") != null);
        var promo = (MonoBehaviour)SceneObjects.Make<Transform>(null, t => t.gameObject.AddComponent(promoType).Set("btn", t.gameObject.AddComponent<ButtonExtended>()))
            .GetComponent(promoType);
        UnityEngine.EventSystems.ExecuteEvents.Execute(promo.gameObject, new UnityEngine.EventSystems.PointerEventData(null), UnityEngine.EventSystems.ExecuteEvents.pointerDownHandler);
        Assert.StartsWith("market://details?id=", EngineHost.OpenedUrls.Last());
        Assert.Contains(AudioManager.instance.GetComponents<AudioSource>(), s => s.clip == AudioManager.instance.buttonClickSound);
    }

    [Fact]
    public void NotificationsAreRebuiltWithTheirTimesAndTextsAndTheOpeningOneIsReadBack()
    {
        // After one frame, three notifications are scheduled in this order. The gift one fires in
        // exactly 3 days, and its stored time falls within the last minute before that.
        EngineHost.RunFrames(1);
        var scheduled = NotificationManager.Scheduled;
        Assert.Equal(new[] { "bulb_notification", "saturday_notification", "next_day_notification" }, scheduled.Select(n => n.CallbackData));
        var gift = scheduled[0];
        Assert.Equal(TimeSpan.FromDays(3), gift.Delay);
        Assert.Equal("第1关在等你", gift.Title);
        Assert.InRange(PlayerPrefsExtended.GetDateTime("give_bulb_gift_at", DateTime.MinValue), DateTime.Now.AddDays(3).AddMinutes(-1), DateTime.Now.AddDays(3));

        // Now plus the delay gives the fire time. The Saturday one lands at 18:55 within a second
        // and repeats every 7 days. The next-day one lands one or two days ahead, never on a
        // Friday, with one of three texts.
        var saturday = DateTime.Now + scheduled[1].Delay;
        Assert.Equal(DayOfWeek.Saturday, saturday.DayOfWeek);
        Assert.InRange((saturday - saturday.Date.AddHours(18).AddMinutes(55)).TotalSeconds, -1, 1);
        Assert.True(scheduled[1].Repeat);
        Assert.Equal(TimeSpan.FromDays(7), scheduled[1].RepeatInterval);
        var nextDay = DateTime.Now + scheduled[2].Delay;
        Assert.NotEqual(DayOfWeek.Friday, nextDay.DayOfWeek);
        Assert.InRange((nextDay.Date - DateTime.Today).Days, 1, 2);
        Assert.Contains(scheduled[2].Message, new[] { Strings.cur["noti_text1"], Strings.cur["noti_text2"], Strings.cur["noti_text3"] });

        // Pausing with notifications on keeps all three. With the setting off, pausing clears
        // them.
        EngineHost.Pause(true);
        Assert.Equal(3, NotificationManager.Scheduled.Count);

        PlayerPrefs.SetInt("notifications_on", 0);
        EngineHost.Pause(true);
        Assert.Empty(NotificationManager.Scheduled);

        // A resume after the app was opened from a notification stores that notification's
        // callback data.
        NotificationManager.OpenedBy = new NotificationCallback { Id = 1, Data = "bulb_notification" };
        EngineHost.Pause(false);
        Assert.Equal("bulb_notification", NotificationController.notificationCallbackData);
    }

    [Fact]
    public void RemoteConfigAppliesAFetchWithItsMarkerAndKeepsDefaultsOtherwise()
    {
        // The default fetch fires OnInited and leaves rate-after-level at 5.
        int fired = 0;
        RemoteConfigController.OnInited.AddListener(() => fired++);
        RemoteConfigController.Init();
        EngineHost.RunFrames(1);
        Assert.True(fired > 0);
        Assert.Equal(5, RemoteConfigController.GetRateAfterLevel());

        fired = 0;
        // A fetch that carries only the android key is not applied, so 5 remains.
        ConfigManager.ServerJson = "{\"rate_level_index_android\": 9}";
        RemoteConfigController.Init();
        EngineHost.RunFrames(1);
        Assert.True(fired > 0);
        Assert.Equal(5, RemoteConfigController.GetRateAfterLevel());

        try
        {
            // The full fetch sets rate 9, interstitial 4 and the CNS reminder texts to R. It also
            // sets promo ratio 100 from level 2 every 2 levels, so level 4 qualifies for the promo
            // while level 5 offers remove-ads. Switching to EN picks the _EN key, 12.
            ConfigManager.ServerJson = "{\"rate_level_index_ios\": 1, \"rate_level_index_android\": 9, \"rate_level_index_android_EN\": 12,"
                + " \"show_cross_promo_ratio\": 100, \"show_cross_promo_after_level\": 2, \"show_cross_promo_every_x_levels\": 2,"
                + " \"show_interstitial_after_level\": 4, \"noti_text1_CNS\": \"R\", \"noti_text2_CNS\": \"R\", \"noti_text3_CNS\": \"R\"}";
            RemoteConfigController.Init();
            EngineHost.RunFrames(1);
            Assert.Equal(9, RemoteConfigController.GetRateAfterLevel());
            Assert.Equal(4, RemoteConfigController.ShowInterstitialAfterLevel);
            Assert.Equal("R", NotificationManager.Scheduled.Last().Message);
            Game.currentLevel = 4;
            Assert.True(Game.CanShowCrossPromo());
            Game.currentLevel = 5;
            Assert.True(Game.CanShowRemoveAds());
            PlayerPrefs.SetInt("lang", (int)Strings.Language.EN);
            Assert.Equal(12, RemoteConfigController.GetRateAfterLevel());
        }
        finally
        {
            // Feeds the default values back so that later tests start from them.
            ConfigManager.ServerJson = "{\"rate_level_index_ios\": 1, \"rate_level_index_android\": 5, \"show_cross_promo_ratio\": 20,"
                + " \"show_cross_promo_after_level\": 5, \"show_cross_promo_every_x_levels\": 3, \"show_interstitial_after_level\": 5}";
            RemoteConfigController.Init();
            EngineHost.RunFrames(1);
        }
    }

    [Fact]
    public void ConsentOpensForCoveredCountriesAndIsSetAtOnceElsewhere()
    {
        // The country lookup reads a temp JSON file through a file URI instead of going over the
        // network.
        string info = Path.Combine(Path.GetTempPath(), "country-" + Guid.NewGuid() + ".json");
        GDPRManager.countryLookupUrl = new Uri(info).AbsoluteUri;
        try
        {
            File.WriteAllText(info, "{\"country\": \"US\", \"region\": \"California\"}");
            // The canvas starts hidden. A California lookup shows it with code _US_Ca and a
            // localized header, and consent stays 0 until the button sets it to 1 and hides the
            // canvas.
            var manager = SceneObjects.Make<GDPRManager>(null, m => m.gdprCanvas.gameObject.SetActive(false));
            RunUntil(() => manager.gdprCanvas.gameObject.activeSelf);
            Assert.Equal("_US_Ca", manager.gdprCanvas.ipCountryCode);
            Assert.Equal("隐私", manager.gdprCanvas.Field<TextMeshProUGUI>("textHeader").text);
            Assert.Equal(0, PlayerPrefs.GetInt("Gdpr_Control"));
            Click(manager.gdprCanvas.Field<Button>("button"));
            Assert.Equal(1, PlayerPrefs.GetInt("Gdpr_Control"));
            Assert.False(manager.gdprCanvas.gameObject.activeSelf);

            PlayerPrefs.SetInt("Gdpr_Control", 0);
            // For JP, consent is set to 1 without the canvas ever showing.
            File.WriteAllText(info, "{\"country\": \"JP\", \"region\": \"Tokyo\"}");
            manager = SceneObjects.Make<GDPRManager>(null, m => m.gdprCanvas.gameObject.SetActive(false));
            RunUntil(() => PlayerPrefs.GetInt("Gdpr_Control") == 1);
            Assert.False(manager.gdprCanvas.gameObject.activeSelf);
        }
        finally
        {
            // Restores the lookup address and removes the temp file.
            GDPRManager.countryLookupUrl = "http://ipinfo.io";
            File.Delete(info);
        }
    }

    [Fact]
    public void CrossPromotionLoadsTheListOverHttpsOnlyAndShowsTheNextGame()
    {
        // A temp folder acts as the server. The list starts with a count of 3, then gives a name,
        // bundle id and video file for each game. The entry whose video path climbs out of the
        // folder is dropped.
        string server = Path.Combine(Path.GetTempPath(), "promo-server-" + Guid.NewGuid());
        Directory.CreateDirectory(server);
        File.WriteAllText(Path.Combine(server, "list_EN.txt"), "3\nGame One\ncom.example.one\none.mp4\nEscape\ncom.example.escape\n../escape.mp4\nGame Two\ncom.example.two\ntwo.mp4\n");
        File.WriteAllBytes(Path.Combine(server, "one.mp4"), new byte[] { 1 });
        File.WriteAllBytes(Path.Combine(server, "two.mp4"), new byte[] { 2 });
        string url = new Uri(server + "/").AbsoluteUri;

        UnityEngine.Object.DestroyImmediate(CrossPromoController.instance);
        // The https address points at a missing folder, while the http address points at the real
        // one.
        var controller = SceneObjects.Make<CrossPromoController>(null, c => c.Set("remoteGameFilename", "list").Set("serverURLHttps", url + "missing/")
            .Set("serverURLHttp", url).Set("serverVideoURLHttps", url));
        // Fifty frames with sleeps give the https request time to fail.
        for (int i = 0; i < 50; i++) { EngineHost.Frame(); System.Threading.Thread.Sleep(5); }
        Assert.Null(controller.Names); // a failed HTTPS fetch is not repeated over HTTP

        UnityEngine.Object.DestroyImmediate(controller);
        controller = SceneObjects.Make<CrossPromoController>(null, c => c.Set("remoteGameFilename", "list").Set("serverURLHttps", url)
            .Set("serverVideoURLHttps", url));
        // Waits until the list is parsed and every video has been saved locally.
        RunUntil(() => controller.Names != null && controller.VideoClipLocalURL.All(File.Exists));

        Assert.Equal(new[] { "Game One", "Game Two" }, controller.Names);
        Assert.Equal(new[] { "com.example.one", "com.example.two" }, controller.AndroidAppBundleID);
        Assert.Equal(new byte[] { 2 }, File.ReadAllBytes(controller.VideoClipLocalURL[1]));

        // A new promo shows Game Two, plays its video into the raw image, and its download button
        // opens that game's store page.
        var promo = SceneObjects.Make<CrossPromoScript>();
        EngineHost.RunFrames(1);
        Assert.True(promo.Field<GameObject>("bg").activeSelf);
        Assert.Equal("Game Two", promo.Field<Text>("nameText").text);
        Assert.Equal("玩", promo.Field<Text>("buttonPlayText").text);
        Assert.True(promo.Field<VideoPlayer>("videoPlayer").isPlaying);
        Assert.NotNull(promo.Field<RawImage>("rawImage").texture);
        promo.ButtonDownload();
        Assert.Equal("market://details?id=com.example.two", EngineHost.OpenedUrls.Single());
        Directory.Delete(server, true);
    }
}
