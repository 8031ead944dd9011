/*
 * Drives the reward and purchase screens through the scripted engine host: each test registers a
 * scene builder, opens it through Game, advances frames or seconds, then clicks buttons and checks
 * coins, open panels, stored preferences and the loaded scene. OpenLevelWithBar, OpenBonus and
 * OpenShop build their scene on demand and return the panel found once it has loaded. The
 * assertions imply a balance of 50 coins at the start of each test. Coins and prefs carry over
 * from step to step within a test, so the order of steps matters.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RewardsTests : GameTest
{
    /// <summary>A level scene with the bottom bar and its hint and skip pop-ups, opened from the start.</summary>
    static LevelBottomPanel OpenLevelWithBar()
    {
        // The builder is registered before OpenLevel so that it runs when the level scene loads.
        // The bar and both pop-ups share one Canvas parent.
        EngineHost.RegisterScene("Level0", () =>
        {
            var canvas = SceneObjects.Child(null, "Canvas").transform;
            SceneObjects.Make<LevelBottomPanel>(canvas);
            SceneObjects.Make<ShowHintPanel>(canvas);
            SceneObjects.Make<SkipLevelPanel>(canvas);
        });
        Game.OpenLevel(1);
        // Two frames give the scene time to load and its objects time to run their start-up code
        // before the bar is looked up.
        EngineHost.RunFrames(2);
        return UnityEngine.Object.FindObjectOfType<LevelBottomPanel>();
    }

    [Fact]
    public void HintChargesOnceSlidesInClosesAndOffersAnAdWhenShort()
    {
        var bar = OpenLevelWithBar();
        // Cost labels are X followed by the cost. 25 and 50 are the hint and skip costs with no
        // sale and no VIP.
        Assert.Equal("X25", bar.hintCostField.text);
        Assert.Equal("X50", bar.skipCostField.text);
        var popUp = ShowHintPanel.instance.Field<RectTransform>("popUp");
        // Before it opens, the hint pop-up sits off to the right (x above 500). Opening slides it
        // in to x 0.
        Assert.True(popUp.anchoredPosition.x > 500);

        Click(bar.hintButton);
        // 0.4 seconds covers the slide, after which x must be 0 to three decimal places.
        EngineHost.RunSeconds(0.4f);
        // 50 at the start minus the 25 hint cost leaves 25.
        Assert.Equal(25, Game.coins);
        Assert.True(ShowHintPanel.isOpened);
        Assert.Equal(0, popUp.anchoredPosition.x, 3);

        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.RunFrames(1);
        Assert.False(ShowHintPanel.isOpened);
        // With no coins, a second hint on the same level still opens and charges nothing, so the
        // hint is paid for once per level.
        Game.coins = 0;
        Click(bar.hintButton);
        Assert.True(ShowHintPanel.isOpened);
        Assert.Equal(0, Game.coins);
        ShowHintPanel.instance.Close();

        // Reopening the level resets the paid hint. With 0 coins, the bar then offers the ad panel
        // instead of the hint.
        bar = OpenLevelWithBar();
        Click(bar.hintButton);
        Assert.False(ShowHintPanel.isOpened);
        Assert.True(WatchAdPanel.isOpened);

        // An active 50% sale halves 25 to 12 (integer). An active temporary VIP then gives 15, so
        // VIP takes over from the sale, and it also lowers the skip cost from 50 to 25.
        PlayerPrefsExtended.SetDateTime("hint_sale50_until", DateTime.Now.AddHours(1));
        Assert.Equal(12, ShowHintPanel.cost);
        PlayerPrefsExtended.SetDateTime("temp_vip_until", DateTime.Now.AddHours(1));
        Assert.Equal(15, ShowHintPanel.cost);
        Assert.Equal(25, SkipLevelPanel.cost);
    }

    [Fact]
    public void SkipPaysMarksTheLevelSkippedAndOpensTheNextOrOffersAnAd()
    {
        var bar = OpenLevelWithBar();
        // Skip costs exactly the 50-coin start balance, which leaves 0.
        Click(bar.skipButton);
        Assert.True(SkipLevelPanel.isOpened);
        Click(SkipLevelPanel.instance.Field<Button>("skipButton"));
        EngineHost.RunFrames(2);

        Assert.Equal(0, Game.coins);
        // Paying marks level 1 as skipped and moves on to level 2, whose scene name comes from the
        // language level list.
        Assert.True(Game.IsLevelSkipped(1));
        Assert.Equal(2, Game.currentLevel);
        Assert.Equal("Level" + Game.currentLanguageLevelList[2], Scene);

        // With 0 coins left, the skip button opens the ad panel rather than the skip pop-up.
        bar = OpenLevelWithBar();
        Click(bar.skipButton);
        Assert.False(SkipLevelPanel.isOpened);
        Assert.True(WatchAdPanel.isOpened);
    }

    [Fact]
    public void AWatchedRewardedAdPaysTwentyFiveCoins()
    {
        var bar = OpenLevelWithBar();
        // The bar's ad button plays a rewarded ad at once: 50 + 25 = 75.
        Click(bar.adButton);
        EngineHost.RunFrames(1);
        Assert.Equal(75, Game.coins);

        // The watch button in the ad panel also pays 25 (75 to 100) and closes the panel.
        WatchAdPanel.instance.Open(WatchAdPanel.Source.c_rewarded_shop_close);
        Click(WatchAdPanel.instance.Field<Button>("watchButton"));
        EngineHost.RunFrames(1);
        Assert.False(WatchAdPanel.isOpened);
        Assert.Equal(100, Game.coins);

        // With no rewarded ad ready, the click pays nothing.
        AdNetwork.RewardedReady = false;
        Click(bar.adButton);
        EngineHost.RunFrames(2);
        Assert.Equal(100, Game.coins);
    }

    [Fact]
    public void DailyGiftOpensWhenDueAndPaysOnceOrDoubleAfterAnAd()
    {
        PlayerPrefsExtended.SetDateTime("give_daily_gift_at", DateTime.Now.AddMinutes(-1));
        EngineHost.RunSeconds(2.1f);
        Assert.False(DailyGiftPanel.isOpened); // the gift does not speak CNS
        // Switching to EN before the next check, about 2 seconds later, lets the due gift open.
        PlayerPrefs.SetInt("lang", (int)Strings.Language.EN);
        EngineHost.RunSeconds(2f);
        Assert.True(DailyGiftPanel.isOpened);
        var panel = DailyGiftPanel.instance;
        Assert.True(panel.Field<Button>("adButton").gameObject.activeSelf);

        Assert.False(panel.Field<Button>("claimButton").interactable); // the ad is offered first
        // After about 2 more seconds the claim button can be used.
        EngineHost.RunSeconds(2.1f);
        Click(panel.Field<Button>("claimButton"));
        EngineHost.RunSeconds(3.1f);
        // A plain claim pays 20 (50 to 70). The panel closes within the 3.1 seconds, and the next
        // gift moves more than 23 hours ahead.
        Assert.Equal(70, Game.coins);
        Assert.False(DailyGiftPanel.isOpened);
        Assert.False(GameManager.DailyGiftReady());
        Assert.True(PlayerPrefsExtended.GetDateTime("give_daily_gift_at", DateTime.MinValue) > DateTime.Now.AddHours(23));

        // Reopening by hand and taking the ad pays 40 (70 to 110), double the plain claim, and the
        // panel closes within another second.
        panel.Open();
        Click(panel.Field<Button>("adButton"));
        EngineHost.RunSeconds(2.5f);
        Assert.Equal(110, Game.coins);

        EngineHost.RunSeconds(1f);
        Assert.False(DailyGiftPanel.isOpened);
        // A resume re-checks the due time, so a time set while paused opens the gift on resume.
        EngineHost.Pause(true);
        PlayerPrefsExtended.SetDateTime("give_daily_gift_at", DateTime.Now.AddMinutes(-1)); // a day and more in the background
        EngineHost.Pause(false);
        Assert.True(DailyGiftPanel.isOpened);
    }

    [Fact]
    public void NotificationGiftOpensAtStartBlocksTheBackKeyAndPays()
    {
        PlayerPrefs.SetInt("lang", (int)Strings.Language.EN);
        PlayerPrefsExtended.SetDateTime("give_bulb_gift_at", DateTime.Now.AddMinutes(-1));
        AdNetwork.RewardedReady = false;
        // The due bulb gift stays closed through the first 10 seconds and opens by 15.1 seconds,
        // and opening it pushes the next gift more than two days ahead.
        EngineHost.RunSeconds(10);
        Assert.False(NotificationBulbGiftPanel.isOpened);
        EngineHost.RunSeconds(5.1f);
        Assert.True(NotificationBulbGiftPanel.isOpened);
        Assert.True(PlayerPrefsExtended.GetDateTime("give_bulb_gift_at", DateTime.MinValue) > DateTime.Now.AddDays(2));

        // Escape while the gift is open makes no Android call.
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.RunFrames(1);
        Assert.Empty(EngineHost.AndroidCalls);

        var panel = NotificationBulbGiftPanel.instance;
        // Claim pays 25 at once (50 to 75), and the panel closes about 2 seconds later.
        Click(panel.Field<Button>("claimButton"));
        Assert.Equal(75, Game.coins);
        EngineHost.RunSeconds(2.2f);
        Assert.False(NotificationBulbGiftPanel.isOpened);

        // With an ad ready, the ad button pays 50 (75 to 125).
        AdNetwork.RewardedReady = true;
        panel.Open();
        Click(panel.Field<Button>("adButton"));
        EngineHost.RunFrames(1);
        Assert.Equal(125, Game.coins);
    }

    /// <summary>
    /// Builds the bonus screen. Each pack gets an Animator and the no-thanks object gets a Button,
    /// so the test can read animation states and click. Starting from level 2, the bonus leads on
    /// to level 3.
    /// </summary>
    static BonusPanel OpenBonus()
    {
        EngineHost.RegisterScene("BonusScreen", () => SceneObjects.Make<BonusPanel>(null, p =>
        {
            foreach (var pack in new[] { p.pack1, p.pack2, p.pack3 }) pack.gameObject.AddComponent<Animator>();
            p.noThanksButton.gameObject.AddComponent<Button>();
        }, ("rewardTextField", 3)));
        Game.currentLevel = 2;
        Game.OpenBonusScene();
        EngineHost.RunFrames(2);
        return UnityEngine.Object.FindObjectOfType<BonusPanel>();
    }

    [Fact]
    public void BonusScreenPaysFiftyFirstThenTwentyToThirtyOrNothingWithNoThanks()
    {
        var bonus = OpenBonus();
        // The first bonus shows x50 on every pack. Picking one disables the others, plays its
        // clicked state, and after 2.6 seconds shows collect in place of no-thanks.
        Assert.All(bonus.rewardTextField, t => Assert.Equal("x50", t.text));
        Click(bonus.pack2);
        Assert.False(bonus.pack1.interactable);
        EngineHost.RunFrames(1);
        Assert.Equal("clicked", bonus.pack2.GetComponent<Animator>().currentState);
        EngineHost.RunSeconds(2.6f);
        Assert.True(bonus.collectButton.gameObject.activeSelf);
        Assert.False(bonus.noThanksButton.gameObject.activeSelf);
        Click(bonus.collectButton);
        // Collect pays 50 (50 to 100), then after about a second level 3 loads.
        Assert.Equal(100, Game.coins);
        EngineHost.RunSeconds(1.1f);
        Assert.Equal("Level" + Game.currentLanguageLevelList[3], Scene);

        // Later bonuses show x20, x25 or x30. No-thanks appears after about 2 seconds and moves on
        // without paying.
        bonus = OpenBonus();
        Assert.Contains(bonus.rewardTextField[0].text, new[] { "x20", "x25", "x30" });
        EngineHost.RunSeconds(2.1f);
        Assert.True(bonus.noThanksButton.gameObject.activeSelf);
        Click(bonus.noThanksButton.GetComponent<Button>());
        EngineHost.RunFrames(2);
        Assert.Equal(100, Game.coins);
        Assert.Equal("Level" + Game.currentLanguageLevelList[3], Scene);
    }

    [Fact]
    public void WheelSpinsAfterTheAdPaysThePrizeUnderThePointerAndGoesOn()
    {
        EngineHost.RegisterScene("WheelScreen", () => SceneObjects.Make<WheelPanel>());
        // Holds the expected balance, which starts at 50 and grows by each prize.
        int coins = 50;
        // Sectors 0 and 3 stop under the pointer whichever way the wheel turns, so spin a few times.
        for (int spin = 0; spin < 8; spin++)
        {
            Game.currentLevel = 2;
            Game.OpenWheelScene();
            EngineHost.RunFrames(2);
            var wheel = WheelPanel.instance;

            Click(wheel.spinButton);
            // 4.2 seconds lets the spin stop and pay its prize.
            EngineHost.RunSeconds(4.2f);
            int prize = wheel.reward;
            coins += prize;
            Assert.Equal(coins, Game.coins);
            Assert.Equal("x" + prize, wheel.rewardTextField.text);
            float sectorAngle = 360f / wheel.prizes.Length;
            // The pointer's sector comes from the wheel's z angle. With 8 prizes a sector is 45
            // degrees, so an angle of 270 gives (360 - 270) / 45 = 2. An angle of 0 gives 8, which
            // the modulo turns back into 0.
            int underPointer = (int)Math.Round((360 - wheel.wheel.localEulerAngles.z) / sectorAngle) % wheel.prizes.Length;
            Assert.Equal(wheel.prizes[underPointer], prize);
            // About a second after paying, the wheel moves on to level 3.
            EngineHost.RunSeconds(1.1f);
            Assert.Equal("Level" + Game.currentLanguageLevelList[3], Scene);
        }
    }

    static ShopPanel OpenShop()
    {
        EngineHost.RegisterScene("Shop", () => SceneObjects.Make<ShopPanel>(SceneObjects.Child(null, "Canvas").transform));
        Game.OpenShopPanel();
        EngineHost.RunFrames(2);
        return UnityEngine.Object.FindObjectOfType<ShopPanel>();
    }

    [Fact]
    public void ShopPaysPurchasesAndSocialBonusesOnceAndOffersAnAdAfterClosing()
    {
        // Level 2 is opened first, so closing the shop returns there.
        Game.OpenLevel(2);
        EngineHost.RunFrames(2);
        var shop = OpenShop();
        // 250 bought coins on top of 50 gives 300.
        shop.PurchaseCoins(250);
        Assert.Equal(300, Game.coins);

        // Buying remove-ads disables its button, changes its label and stops the remove-ads offer.
        shop.PurchasedRemoveAds();
        Assert.True(ShopPanel.removeAdsBought);
        Assert.False(shop.Field<Button>("removeAdsButton").interactable);
        Assert.Equal("已购买", shop.Field<TextMeshProUGUI>("removeAdsTextField").text);
        Assert.False(Game.CanShowRemoveAds());

        // Opening the social page opens two URLs. The 50 bonus is paid on the resume after the
        // pause, not at opening. A second open adds one URL (3 in all) and pays nothing.
        shop.OpenFacebook();
        EngineHost.RunSeconds(1.1f);
        Assert.Equal(new[] { "fb://page/000000000000000", "https://www.facebook.com/samplepuzzlegames" }, EngineHost.OpenedUrls);
        EngineHost.Pause(true);
        EngineHost.Pause(false);
        Assert.Equal(350, Game.coins);
        shop.OpenFacebook();
        EngineHost.Pause(true);
        EngineHost.Pause(false);
        Assert.Equal(350, Game.coins);
        Assert.Equal(3, EngineHost.OpenedUrls.Count);

        shop.OpenVIPPanel();
        Assert.True(VIPPanel.instance.Field<GameObject>("bg").activeSelf);

        // Closing the shop returns to level 2 and offers the ad panel. Once that is closed, the
        // offer does not come back on opening level 3.
        shop = OpenShop();
        shop.Close();
        EngineHost.RunFrames(2);
        Assert.Equal("Level" + Game.currentLanguageLevelList[2], Scene);
        Assert.True(WatchAdPanel.isOpened);
        WatchAdPanel.instance.Close();
        Game.OpenLevel(3);
        EngineHost.RunFrames(2);
        Assert.False(WatchAdPanel.isOpened);
    }

    [Fact]
    public void VipNeedsAPaidPurchaseThenLowersCostsAndIsKeptAcrossLaunches()
    {
        var shop = OpenShop();
        var vipButton = shop.Field<Button>("vipButton");
        // Before the purchase VIP is off and a hint costs 25. The purchase lowers the hint to 15,
        // skip to 25 and the daily gift to 40, turns ads off and disables the VIP button.
        shop.OpenVIPPanel();
        Assert.False(VIPPanel.IsVIP);
        Assert.Equal(25, ShowHintPanel.cost);

        VIPPanel.instance.Purchased();
        Assert.True(VIPPanel.IsVIP);
        Assert.False(vipButton.interactable);
        Assert.Equal(15, ShowHintPanel.cost);
        Assert.Equal(25, SkipLevelPanel.cost);
        Assert.Equal(40, DailyGiftPanel.cost);
        Assert.True(ShopPanel.dontShowAds);

        // Destroying every root object and reloading the start screen stands in for a fresh
        // launch. VIP is still on after it, and a newly opened shop has its VIP button disabled.
        foreach (var root in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null)) UnityEngine.Object.DestroyImmediate(root.gameObject);
        UnityEngine.SceneManagement.SceneManager.LoadScene("StartScreen");
        EngineHost.RunFrames(2);
        Assert.True(VIPPanel.IsVIP);
        Assert.False(OpenShop().Field<Button>("vipButton").interactable);
    }

    [Fact]
    public void RemoveAdsButtonHidesAfterItsPurchaseAndRestorePlaysTheClick()
    {
        var canvas = SceneObjects.Child(null, "Canvas").transform;
        var remove = SceneObjects.Make<RemoveAdsButton>(canvas);
        // The button hides itself after the purchase. A new one made later starts hidden because
        // the bought flag is static.
        remove.PurchasedRemoveAds();
        Assert.False(remove.gameObject.activeSelf);
        Assert.True(ShopPanel.removeAdsBought);
        var again = SceneObjects.Make<RemoveAdsButton>(canvas);
        Assert.False(again.gameObject.activeSelf);

        // RestoreButton is added to a plain Button. After its first frame, a click plays the click
        // sound on one of the audio manager's sources.
        var restore = SceneObjects.Make<Button>(canvas, b => b.gameObject.AddComponent<RestoreButton>());
        EngineHost.RunFrames(1);
        Click(restore);
        Assert.Contains(AudioManager.instance.GetComponents<AudioSource>(), s => s.clip == AudioManager.instance.buttonClickSound && s.isPlaying);
    }
}
