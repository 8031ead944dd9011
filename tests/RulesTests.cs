/*
 * Checks the rules behind the screens: level progress limits, week counting from the first launch,
 * cross-promo and remove-ads gates, how hint sales combine, and which reminders get scheduled. The
 * tests mostly set preference keys directly and read static results, so they depend on each key's
 * name.
 */
using System;
using System.Linq;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using Xunit;

/// <summary>The rules under the jobs: progress, weeks, offers and reminders.</summary>
public class RulesTests : GameTest
{
    [Fact]
    public void ProgressIsKeptInsideTheListAndSavedProgressNeverGoesDown()
    {
        // Lowering the level in memory does not lower the stored value: memory reads 4 while
        // storage keeps 9.
        Game.lastUnlockedLevel = 9;
        Game.lastUnlockedLevel = 4;
        Assert.Equal(4, Game.lastUnlockedLevel);
        Assert.Equal(9, PlayerPrefs.GetInt("lastUnlockedLevel"));

        // InitLevelList clamps a current and unlocked level that lie past the list to its last
        // index.
        PlayerPrefs.SetInt("lastUnlockedLevel", 5000);
        Game.currentLevel = 5000;
        Game.InitLevelList();
        Assert.Equal(Game.currentLanguageLevelList.Count - 1, Game.currentLevel);
        Assert.Equal(Game.currentLanguageLevelList.Count - 1, Game.lastUnlockedLevel);

        // A negative level falls back to level 0 and the start screen.
        Game.OpenLevel(-3);
        EngineHost.RunFrames(2);
        Assert.Equal("StartScreen", Scene);
        Assert.Equal(0, Game.currentLevel);

        // Passing a level clears its skipped mark.
        PlayerPrefs.SetInt("skipped4", 1);
        Game.currentLevel = 4;
        Game.LevelPassed();
        Assert.False(Game.IsLevelSkipped(4));

        // A fresh start with an out-of-range stored current level ends on the last entry of the
        // list.
        PlayerPrefs.SetInt("currentLevel", 5000);
        UnityEngine.Object.DestroyImmediate(Game.gameObject);
        UnityEngine.SceneManagement.SceneManager.LoadScene("StartScreen");
        EngineHost.RunFrames(2);
        Assert.Equal(Game.currentLanguageLevelList.Last(), Game.currentLevelLocal);
    }

    [Fact]
    public void WeeksCountFromTheFirstLaunchAndOnlyWeeklyScenesCount()
    {
        // Fifteen days back is week 2 (15 / 7, rounded down). A first launch in the future gives
        // week 0.
        PlayerPrefsExtended.SetDateTime("weekly_first_game_open", DateTime.Now.AddDays(-15));
        Assert.Equal(2, WeeklyManager.GetCurrentWeek());
        PlayerPrefsExtended.SetDateTime("weekly_first_game_open", DateTime.Now.AddDays(3));
        Assert.Equal(0, WeeklyManager.GetCurrentWeek());

        // Only a scene named Level plus a weekly puzzle number yields that number. Every other
        // name gives -1, including ordinary level scenes.
        foreach (var (scene, puzzle) in new[] { ("Levels", -1), ("Level2", -1), ("LevelX", -1), ("Level" + WeeklyManager.weeklyPuzzles[3], WeeklyManager.weeklyPuzzles[3]) })
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
            EngineHost.Frame();
            Assert.Equal(puzzle, WeeklyManager.GetPuzzleNo());
        }

        // With HI there is no unplayed weekly, even though the weekly list is not empty.
        PlayerPrefs.SetInt("lang", (int)Strings.Language.HI);
        Assert.False(WeeklyManager.HasUnplayedWeekly());
        Assert.NotEmpty(WeeklyManager.weeklyPuzzles);
    }

    [Fact]
    public void OffersDependOnTheStoredRollAndRemovedAds()
    {
        // The stored roll decides the promo. A roll equal to the ratio fails even at the start
        // level, and roll 0 fails one level before it.
        PlayerPrefs.SetInt("cross_promo_id", RemoteConfigController.showCrossPromoRatio);
        Game.currentLevel = RemoteConfigController.showCrossPromoAfterLevel;
        Assert.False(Game.CanShowCrossPromo());
        Game.currentLevel = RemoteConfigController.showCrossPromoAfterLevel - 1;
        PlayerPrefs.SetInt("cross_promo_id", 0);
        Assert.False(Game.CanShowCrossPromo());
        Game.currentLevel += RemoteConfigController.showCrossPromoEveryXLevels + 2;
        // Temporary VIP turns the remove-ads offer off.
        Assert.True(Game.CanShowRemoveAds());
        PlayerPrefsExtended.SetDateTime("temp_vip_until", DateTime.Now.AddMinutes(1));
        Assert.False(Game.CanShowRemoveAds());

        PlayerPrefsExtended.SetDateTime("temp_vip_until", DateTime.MinValue);
        // A 20% sale takes 25 to 20. Adding a 10% sale keeps 20, so the larger sale wins. With
        // only 10% left the cost is 22 (22.5 rounded down).
        PlayerPrefsExtended.SetDateTime("hint_sale20_until", DateTime.Now.AddMinutes(1));
        Assert.Equal(20, ShowHintPanel.cost);
        PlayerPrefsExtended.SetDateTime("hint_sale10_until", DateTime.Now.AddMinutes(1));
        Assert.Equal(20, ShowHintPanel.cost);
        PlayerPrefsExtended.SetDateTime("hint_sale20_until", DateTime.MinValue);
        Assert.Equal(22, ShowHintPanel.cost);
    }

    [Fact]
    public void TheGiftReminderWaitsForAnUnopenedGiftAndSkipsHindi()
    {
        // A gift time already in the past means the gift is still unopened, so no bulb reminder is
        // scheduled and the time stays as it was.
        PlayerPrefsExtended.SetDateTime("give_bulb_gift_at", DateTime.Now.AddMinutes(-5));
        NotificationController.SetNotification();
        Assert.DoesNotContain(NotificationManager.Scheduled, n => n.CallbackData == "bulb_notification");
        Assert.True(PlayerPrefsExtended.GetDateTime("give_bulb_gift_at", DateTime.MaxValue) < DateTime.Now);

        // With no gift time and HI, only the Saturday and next-day reminders are scheduled, in
        // that order.
        PlayerPrefs.DeleteKey("give_bulb_gift_at");
        PlayerPrefs.SetInt("lang", (int)Strings.Language.HI);
        NotificationController.SetNotification();
        Assert.Equal(new[] { "saturday_notification", "next_day_notification" }, NotificationManager.Scheduled.Select(n => n.CallbackData));
    }
}
