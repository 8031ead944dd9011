/*
 * Checks the screen flow around levels: the next-level panel's routing and rewards, level-select
 * paging and locks, weekly puzzles, language switching and localisation components, the back key,
 * the rate screen, the final screen and level analytics. Scenes are registered with EngineHost by
 * name and built with SceneObjects.Make. Tests call Game's navigation methods, run a few frames so
 * the load finishes, and then read Scene and the panel objects found in it. Private fields are
 * read through Field<T> and written with Set. PlayerPrefs, Game counters, coins and weekly flags
 * carry across the steps of a test, so later steps depend on earlier ones.
 */
using System.Linq;
using Assets.SimpleAndroidNotifications;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class NavigationTests : GameTest
{
    /// <summary>
    /// Registers a fresh NextLevel scene, marks currentLevel as passed, and after two frames
    /// returns the panel that scene built. Each call registers again, so a test can reopen the
    /// panel from different levels.
    /// </summary>
    static NextLevelPanel OpenNextLevel(int currentLevel)
    {
        EngineHost.RegisterScene("NextLevel", () => SceneObjects.Make<NextLevelPanel>());
        Game.currentLevel = currentLevel;
        Game.LevelPassed();
        EngineHost.RunFrames(2);
        return Object.FindObjectOfType<NextLevelPanel>();
    }

    /// <summary>
    /// Clicks the panel's private nextButton and runs two frames so whichever scene it picks has
    /// loaded.
    /// </summary>
    static void PressNext(NextLevelPanel panel)
    {
        Click(panel.Field<Button>("nextButton"));
        EngineHost.RunFrames(2);
    }

    [Fact]
    public void NextLevelOpensTheNextLevelTheRateLevelOrTheBonusScreens()
    {
        PressNext(OpenNextLevel(1));
        // currentLanguageLevelList maps a level index to a scene number, so passing index 1 loads
        // the scene for index 2.
        Assert.Equal("Level" + Game.currentLanguageLevelList[2], Scene);

        // Passing the level returned by GetRateAfterLevel leads to the rate screen instead of the
        // next level.
        PressNext(OpenNextLevel(RemoteConfigController.GetRateAfterLevel()));
        Assert.Equal("LevelRate", Scene);

        // A bonusCounter of 2 sends the player to the bonus screen.
        Game.bonusCounter = 2;
        PressNext(OpenNextLevel(2));
        Assert.Equal("BonusScreen", Scene);

        Game.bonusCounter = 5;
        PressNext(OpenNextLevel(2));
        Assert.Equal("BonusScreen", Scene); // the wheel does not speak CNS

        // With the saved language switched to EN and bonusCounter 11, the wheel screen opens.
        PlayerPrefs.SetInt("lang", (int)Strings.Language.EN);
        Game.bonusCounter = 11;
        PressNext(OpenNextLevel(2));
        Assert.Equal("WheelScreen", Scene);

        // With no rewarded ad ready, the same bonusCounter of 2 skips the bonus screen and goes
        // straight to list index 3.
        AdNetwork.RewardedReady = false;
        Game.bonusCounter = 2;
        PressNext(OpenNextLevel(2));
        Assert.Equal("Level" + Game.currentLanguageLevelList[3], Scene);
    }

    [Fact]
    public void NextLevelPaysWeeklyRewardOnceShareOnceAndShowsPromoOffers()
    {
        PlayerPrefs.SetInt("cross_promo_id", 0);
        // The cross promo shows after showCrossPromoAfterLevel with remove-ads hidden; one level
        // later the two swap.
        var panel = OpenNextLevel(RemoteConfigController.showCrossPromoAfterLevel);
        Assert.True(panel.Field<GameObject>("crossPromo").activeSelf);
        Assert.False(panel.Field<GameObject>("removeAdsButton").activeSelf);

        panel = OpenNextLevel(RemoteConfigController.showCrossPromoAfterLevel + 1);
        Assert.False(panel.Field<GameObject>("crossPromo").activeSelf);
        Assert.True(panel.Field<GameObject>("removeAdsButton").activeSelf);

        // The share is recorded once. After the pause and resume that follow it, coins read 75 and
        // the share bonus icon is hidden. A second share followed by a pause and resume leaves
        // coins at 75.
        panel.Share();
        Assert.Single(NativeShare.Shared);
        EngineHost.Pause(true);
        EngineHost.Pause(false);
        Assert.Equal(75, Game.coins);
        Assert.False(panel.Field<GameObject>("shareBonusIcon").activeSelf);
        panel.Share();
        EngineHost.Pause(true);
        EngineHost.Pause(false);
        Assert.Equal(75, Game.coins);

        // With both static flags set, opening the panel pays WeeklyManager.reward once. Pressing
        // next then goes to WeeklyLevels without paying again.
        NextLevelPanel.comingFromWeekly = NextLevelPanel.giveWeeklyRewarded = true;
        panel = OpenNextLevel(2);
        Assert.Equal(75 + WeeklyManager.reward, Game.coins);
        PressNext(panel);
        Assert.Equal("WeeklyLevels", Scene);
        Assert.Equal(75 + WeeklyManager.reward, Game.coins);

        // With weekly level 0 marked completed and comingFromWeekly set, next goes to the start
        // screen instead.
        WeeklyManager.SetLevelCompleted(0);
        NextLevelPanel.comingFromWeekly = true;
        PressNext(OpenNextLevel(2));
        Assert.Equal("StartScreen", Scene);
    }

    [Fact]
    public void LevelSelectOpensOnThePageOfTheLastUnlockedLevelAndOpensOnlyUnlockedLevels()
    {
        PlayerPrefs.SetInt("skipped7", 1);
        Game.lastUnlockedLevel = 10;
        Game.currentLevel = 3;
        // Each page holds five buttons, so page p, button i shows level 5p+i+1.
        EngineHost.RegisterScene("Levels", () => SceneObjects.Make<LevelsPanel>(null, null, ("buttons", 5)));
        Game.OpenLevelsPanel();
        EngineHost.RunFrames(2);
        var panel = Object.FindObjectOfType<LevelsPanel>();
        var pages = panel.GetComponentsInChildren<LevelPage>(true);

        // Two list entries are left out and the rest are divided into pages of five, rounded up.
        // For example, 52 entries give ceil(50/5) = 10 pages.
        Assert.Equal(Mathf.CeilToInt((Game.currentLanguageLevelList.Count - 2) / 5f), pages.Length);
        // Last unlocked level 10 falls on page 1 (levels 6 to 10), so only that page is active.
        // The first page shows no back button.
        Assert.Equal(new[] { 1 }, Enumerable.Range(0, pages.Length).Where(i => pages[i].gameObject.activeSelf));
        Assert.False(pages[0].backButton.gameObject.activeSelf);

        // Page 1, button 1 is level 7, marked skipped: it has the skipped sprite, its skipped text
        // is shown, and its label is the default-language text for level 7.
        var skipped = pages[1].buttons[1];
        Assert.Equal("skippedSprite", skipped.Field<Image>("imageRenderer").sprite.name);
        Assert.True(skipped.Field<GameObject>("skippedTextField").activeSelf);
        Assert.Equal("第7关", skipped.Field<TextMeshProUGUI>("levelTextField").text);
        // Page 2, button 0 is level 11, past lastUnlockedLevel 10, so it shows the disabled sprite
        // and clicking it stays on Levels.
        Assert.Equal("disabledSprite", pages[2].buttons[0].Field<Image>("imageRenderer").sprite.name);

        Click(pages[1].forwardButton);
        Assert.True(pages[2].gameObject.activeSelf);
        Assert.False(pages[1].gameObject.activeSelf);

        Click(pages[2].buttons[0].Field<Button>("button"));
        EngineHost.RunFrames(2);
        Assert.Equal("Levels", Scene);

        Click(pages[2].backButton);
        // Page 1, button 3 is level 9, which loads the scene at list index 9.
        Click(pages[1].buttons[3].Field<Button>("button"));
        EngineHost.RunFrames(2);
        Assert.Equal("Level" + Game.currentLanguageLevelList[9], Scene);

        // Closing a reopened panel returns to the current level, now 9 after that click.
        Game.OpenLevelsPanel();
        EngineHost.RunFrames(2);
        Object.FindObjectOfType<LevelsPanel>().Close();
        EngineHost.RunFrames(2);
        Assert.Equal(9, Game.currentLevel);
        Assert.Equal("Level" + Game.currentLanguageLevelList[9], Scene);
    }

    [Fact]
    public void WeeklyPuzzlesOpenUpToThisWeekAndAWinPaysTheRewardOnce()
    {
        // Before the weekly date is moved, the start screen shows the weekly panel, the disclaimer
        // and the normal text.
        Assert.True(StartScreen.panel.weeklyAvailablePanel.activeSelf);
        Assert.True(StartScreen.panel.weeklyDisclaimer.activeSelf);
        Assert.True(StartScreen.panel.weeklyTextNormal.activeSelf);
        Assert.False(StartScreen.panel.weeklyTextCompleted.activeSelf);

        // A first open eight days back is one full week past, so puzzle 1 of the first page is
        // open while puzzle 2 stays locked.
        PlayerPrefsExtended.SetDateTime("weekly_first_game_open", System.DateTime.Now.AddDays(-8));
        EngineHost.RegisterScene("WeeklyLevels", () => SceneObjects.Make<WeeklyLevelsPanel>(null, null, ("buttons", 5)));
        int puzzle = WeeklyManager.weeklyPuzzles[1];
        // Registers the scene for that puzzle number with a Level0 component on it.
        RegisterLevel<Level0>("Level" + puzzle);
        UnityEngine.SceneManagement.SceneManager.LoadScene("WeeklyLevels");
        EngineHost.RunFrames(2);
        var pages = Object.FindObjectOfType<WeeklyLevelsPanel>().GetComponentsInChildren<WeeklyLevelPage>(true);
        // With five buttons per page, the weekly panel builds three pages.
        Assert.Equal(3, pages.Length);

        Click(pages[0].buttons[2].Field<Button>("button"));
        EngineHost.RunFrames(2);
        Assert.Equal("WeeklyLevels", Scene);
        Assert.Equal("disabledSprite", pages[0].buttons[2].Field<Image>("imageRenderer").sprite.name);

        Click(pages[0].buttons[1].Field<Button>("button"));
        EngineHost.RunFrames(2);
        Assert.Equal("Level" + puzzle, Scene);
        Assert.True(WeeklyManager.IsThisWeeklyLevel());

        EngineHost.RegisterScene("NextLevel", () => SceneObjects.Make<NextLevelPanel>());
        // Level0's aslan button wins the level, and 3.2 s covers the wait before NextLevel loads.
        Click(Object.FindObjectOfType<Level0>().Field<Button>("aslan"));
        EngineHost.RunSeconds(3.2f);
        Assert.Equal("NextLevel", Scene);
        // Coins are 50 plus the weekly reward, and puzzle 1 is stored as completed.
        Assert.Equal(50 + WeeklyManager.reward, Game.coins);
        Assert.True(WeeklyManager.GetLevelCompleted(1));

        Click(Object.FindObjectOfType<NextLevelPanel>().Field<Button>("nextButton"));
        EngineHost.RunFrames(2);
        Assert.Equal("WeeklyLevels", Scene);
        pages = Object.FindObjectOfType<WeeklyLevelsPanel>().GetComponentsInChildren<WeeklyLevelPage>(true);
        // Back on the weekly list, the finished puzzle's button shows its completed mark.
        Assert.True(pages[0].buttons[1].Field<GameObject>("completedMark").activeSelf);

        Object.FindObjectOfType<WeeklyLevelsPanel>().Close();
        EngineHost.RunFrames(2);
        Assert.Equal("StartScreen", Scene);
    }

    [Fact]
    public void ChoosingALanguageSavesItReloadsTextsAndLevelsAndReopensSettings()
    {
        Button en = null, cns = null;
        EngineHost.RegisterScene("Settings", () => SceneObjects.Make<SelectLanguagePanel>(SceneObjects.Child(null, "Canvas").transform, p =>
        {
            en = SceneObjects.Child(p.transform, "en").AddComponent<Image>().gameObject.AddComponent<Button>();
            cns = SceneObjects.Child(p.transform, "cns").AddComponent<Image>().gameObject.AddComponent<Button>();
            // The panel's buttons map is keyed by language. The image of the current language's
            // button is enabled, so CNS is lit at the start.
            p.Set("buttons", new Language_Button_Dict { { Strings.Language.EN, en }, { Strings.Language.CNS, cns } });
        }));
        UnityEngine.SceneManagement.SceneManager.LoadScene("Settings");
        EngineHost.RunFrames(2);
        Assert.True(cns.image.enabled);
        Assert.False(en.image.enabled);
        // The CNS list length is kept to show the level list is rebuilt for the new language.
        int cnsCount = Game.currentLanguageLevelList.Count;

        Click(en);
        EngineHost.RunFrames(2);

        Assert.Equal(Strings.Language.EN, Strings.curLang);
        Assert.Equal((int)Strings.Language.EN, PlayerPrefs.GetInt("lang"));
        // Clicking EN switches the language, saves it, reloads the strings and the level list, and
        // reopens Settings with EN lit.
        Assert.Equal("Level {0}", Strings.cur["level_title"]);
        Assert.NotEqual(cnsCount, Game.currentLanguageLevelList.Count);
        Assert.Equal("Settings", Scene);
        Assert.True(en.image.enabled);
        // Notifications are rescheduled with English text.
        Assert.Contains(NotificationManager.Scheduled, n => n.Title == "Level 1 is waiting");
    }

    [Fact]
    public void LocalisedLabelsObjectsAndSpritesFollowTheLanguage()
    {
        PlayerPrefs.SetInt("lang", (int)Strings.Language.EN);
        Strings.Init();
        Game.InitLevelList();
        Game.currentLevel = 3;
        var canvas = SceneObjects.Child(null, "Canvas").transform;
        // The title label reads currentLevel directly and shows "Level 3". The question and
        // customWithLevel labels use Game.currentLevelLocal, which need not be 3.
        var title = SceneObjects.Make<TextMeshProUGUI>(canvas, t => t.gameObject.AddComponent<LocalizeMe>().itemType = LocalizeMe.ItemType.title);
        var question = SceneObjects.Make<TextMeshProUGUI>(canvas, t => t.gameObject.AddComponent<LocalizeMe>().itemType = LocalizeMe.ItemType.question);
        var bold = SceneObjects.Make<TextMeshProUGUI>(canvas, t =>
        {
            // The bold label starts with the CNS bold font and must end with the EN bold font and
            // the shop_purchased text.
            t.font = Game.fontsBold[Strings.Language.CNS];
            var l = t.gameObject.AddComponent<LocalizeMe>();
            l.customKey = "shop_purchased";
        });
        var mapped = new TMP_FontAsset();
        // Maps the EN regular font to a new font asset. The fontOnly label is expected to take
        // that asset and end in bold style.
        Game.fontMaps[Game.fontsregular[Strings.Language.EN]] = new GameManager.FontMaterial { font = mapped };
        var plain = SceneObjects.Make<TextMeshProUGUI>(canvas, t => t.gameObject.AddComponent<LocalizeMe>().itemType = LocalizeMe.ItemType.fontOnly);
        var withLevel = SceneObjects.Make<TextMeshProUGUI>(canvas, t =>
        {
            var l = t.gameObject.AddComponent<LocalizeMe>();
            l.itemType = LocalizeMe.ItemType.customWithLevel;
            l.customKey = "level_title";
        });

        GameObject enObject = null, cnsObject = null;
        Transform item = null, enPos = null;
        SceneObjects.Make<LocalizeLevel>(canvas, l =>
        {
            enObject = SceneObjects.Child(l.transform, "en");
            cnsObject = SceneObjects.Child(l.transform, "cns");
            item = SceneObjects.Child(l.transform, "item").transform;
            enPos = SceneObjects.Child(l.transform, "posEN").transform;
            enPos.position = new Vector3(300, 200);
            // LocalizeLevel is expected to show the en object, hide the cns object and move item
            // to the posEN point at (300, 200).
            l.Set("activateItems", new[] { new LocalizeLevel.ActivateItem { en = enObject, cns = cnsObject } });
            l.Set("moveItems", new[] { new LocalizeLevel.MoveItem { item = item, posEN = enPos } });
        });
        var enSprite = new Sprite();
        var image = SceneObjects.Make<Image>(canvas, i =>
        {
            var ls = i.gameObject.AddComponent<LocalizeSprite>();
            // Only an EN sprite is mapped, and the image must end up showing it.
            ls.sprites = new LocalizeSprite.Language_Sprite_Dict { { Strings.Language.EN, enSprite } };
        });
        EngineHost.RunFrames(1);

        Assert.Equal("Level 3", title.text);
        Assert.Equal("Question " + Game.currentLevelLocal, question.text);
        Assert.Equal("Purchased", bold.text);
        Assert.Equal("Level " + Game.currentLevelLocal, withLevel.text);
        Assert.Same(Game.fontsBold[Strings.Language.EN], bold.font);
        Assert.Same(mapped, plain.font);
        Assert.Equal(FontStyles.Bold, plain.fontStyle);
        Assert.True(enObject.activeSelf);
        Assert.False(cnsObject.activeSelf);
        Assert.Equal(new Vector3(300, 200), item.position);
        Assert.Same(enSprite, image.sprite);
    }

    [Fact]
    public void BackKeyQuitsFromStartGoesBackALevelAndWaitsForOpenPopUps()
    {
        // On the start screen, Escape sends the app to the background through the Android
        // moveTaskToBack call.
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.RunFrames(1);
        Assert.Contains("moveTaskToBack(True)", EngineHost.AndroidCalls);

        // From level index 3, Escape goes back one level to index 2.
        Game.OpenLevel(3);
        EngineHost.RunFrames(2);
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.RunFrames(2);
        Assert.Equal("Level" + Game.currentLanguageLevelList[2], Scene);

        // While the daily gift pop-up or the shop is open, Escape does not leave the level.
        DailyGiftPanel.instance.Open();
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.RunFrames(2);
        Assert.Equal("Level" + Game.currentLanguageLevelList[2], Scene);
        DailyGiftPanel.instance.Close();

        Game.OpenShopPanel();
        EngineHost.RunFrames(2);
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.RunFrames(2);
        Assert.Equal("Level" + Game.currentLanguageLevelList[2], Scene);

        // Escape from OtherGames returns to Settings, and Escape from the weekly screen returns to
        // StartScreen.
        UnityEngine.SceneManagement.SceneManager.LoadScene("OtherGames");
        EngineHost.RunFrames(1);
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.RunFrames(2);
        Assert.Equal("Settings", Scene);

        WeeklyManager.OpenWeekly(0);
        EngineHost.RunFrames(1);
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.RunFrames(2);
        Assert.Equal("StartScreen", Scene);
    }

    [Fact]
    public void RateLevelFillsStarsOpensTheStoreForFourOrMoreThenGoesOn()
    {
        EngineHost.RegisterScene("LevelRate", () => SceneObjects.Make<LevelRate>(null, null, ("stars", 5)));
        Game.OpenRateLevel();
        EngineHost.RunFrames(2);
        var rate = Object.FindObjectOfType<LevelRate>();

        // Clicking star index 2 fills it and every star before it: three full, two empty.
        Click(rate.stars[2]);
        Assert.Equal(new[] { "starFull", "starFull", "starFull", "starEmpty", "starEmpty" }, rate.stars.Select(s => s.image.sprite.name));
        Click(rate.submitButton);
        // Below four stars, submitting opens no store page. After 3.2 s the level after the rate
        // level loads.
        Assert.Empty(EngineHost.OpenedUrls);
        EngineHost.RunSeconds(3.2f);
        Assert.Equal("Level" + Game.currentLanguageLevelList[RemoteConfigController.GetRateAfterLevel() + 1], Scene);

        Game.OpenRateLevel();
        EngineHost.RunFrames(2);
        rate = Object.FindObjectOfType<LevelRate>();
        // Five stars open this app's market page.
        Click(rate.stars[4]);
        Click(rate.submitButton);
        Assert.Equal("market://details?id=" + Application.identifier, EngineHost.OpenedUrls.Single());
    }

    [Fact]
    public void FinalScreenMarksTheGameCompletedAndLeavesOnlyTheGiftReminder()
    {
        EngineHost.RunFrames(2);
        // Starting the game schedules three notifications.
        Assert.Equal(3, NotificationManager.Scheduled.Count);
        EngineHost.RegisterScene("Level999", () => SceneObjects.Make<Level999>());
        // The last list index loads Level999, which marks the game completed and clears every
        // scheduled notification.
        Game.OpenLevel(Game.currentLanguageLevelList.Count - 1);
        EngineHost.RunFrames(3);

        Assert.Equal("Level999", Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("game_completed"));
        Assert.Empty(NotificationManager.Scheduled);

        // Once give_bulb_gift_at is removed, SetNotification schedules exactly one notification,
        // the bulb reminder.
        PlayerPrefs.DeleteKey("give_bulb_gift_at");
        NotificationController.SetNotification();
        Assert.Equal("bulb_notification", NotificationManager.Scheduled.Single().CallbackData);
    }

    [Fact]
    public void LevelScenesByLanguageAndAnalytics()
    {
        PlayerPrefs.SetInt("lang", (int)Strings.Language.EN);
        Strings.Init();
        Game.InitLevelList();
        // level is the list index whose scene number is 2. Opening it loads Level2_EN, the
        // registered EN name, instead of Level2.
        int level = Game.currentLanguageLevelList.IndexOf(2);
        EngineHost.RegisterScene("Level2_EN", () => { });
        Game.OpenLevel(level);
        EngineHost.RunFrames(2);
        Assert.Equal("Level2_EN", Scene);

        // The next index loads its plain LevelN scene.
        Game.OpenLevel(level + 1);
        EngineHost.RunFrames(2);
        Assert.Equal("Level" + Game.currentLanguageLevelList[level + 1], Scene);

        Game.LevelPassed();
        var events = UnityEngine.Analytics.Analytics.Events.Select(e => e.name + ":" + e.data["Level"]).ToList();
        // Each event name carries the EN suffix, and its Level value is the list index, not the
        // scene number. Passing logs a Completed event for the current index.
        Assert.Equal(new[] { "Level_Started_EN:" + level, "Level_Started_EN:" + (level + 1), "Level_Completed_EN:" + (level + 1) }, events);
    }
}
