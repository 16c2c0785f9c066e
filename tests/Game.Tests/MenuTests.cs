/*
 * The tests start the game with Launch, or with GameScene.Build where the launch itself or the
 * sample scenes are watched. They drive the menus by clicking named objects and check Data,
 * PlayerPrefs, shown objects and texts. Ads, the store, share links and the Android analytics
 * bridge are checked through the lines they write to Out. Platform, language, whether the store
 * pays and the IAP platform are set before Launch, and the random seed before Start.
 */
using System.Linq;
using System.Text.RegularExpressions;
using DG.Tweening;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Around the runs: launch, level list and info, the power-up offer, game over, store, ads,
/// sharing, quitting, localisation, analytics and the sample scripts.
/// </summary>
public class MenuTests : SceneTest
{
    /// <summary>
    /// Opacity of the Image on the named object, used to follow the loading screen's fade.
    /// </summary>
    static float Alpha(string name) => GameScene.Find(name).GetComponent<Image>().color.a;

    [Fact]
    public void Launch_LoadingScreenFadesInAndOut_AdsAndStoreSetUp()
    {
        // Built without Launch so the loading screen's own frames can be watched: opaque after 1
        // frame, partly faded after 140, and hidden after 160.
        GameScene.Build();
        Run("wait 1");
        Assert.Equal(1f, Alpha("LoadingBackground"));
        Assert.True(AdManager.Instance.IsLoadRewardVideoAd() && AdManager.Instance.IsLoadIntersitialAd());
        Assert.Contains("UnityAds: initialized 1000000", Out.ToString());
        Assert.Contains("IAP: store initialized with 2 products", Out.ToString());
        Run("wait 139");
        Assert.InRange(Alpha("LoadingBackground"), 0.01f, 0.99f);
        Assert.StartsWith("Loading.....", Text("LoadText"));
        Run("wait 20");
        Assert.False(On("LoadingUI"));
    }

    [Fact]
    public void LevelList_NumbersTheTable_LocksAboveCurrentLevel_DragScrollsWithinBounds()
    {
        // Launch(2) opens the first two of the six levels, so the other four are not interactable
        // and show their child at index 1.
        Launch(2);
        Run("click Levels", "wait 20");
        var items = GameScene.All().Where(go => go.name == "LevelItem(Clone)").ToList();
        Assert.Equal(new[] { "1", "2", "3", "4", "5", "6" }, items.Select(go => go.GetComponentsInChildren<Text>()[0].text));
        Assert.Equal(new[] { true, true, false, false, false, false }, items.Select(go => go.GetComponent<Button>().interactable));
        Assert.Equal(new[] { false, false, true, true, true, true }, items.Select(go => go.transform.GetChild(1).gameObject.activeSelf));

        var content = GameScene.Find("Content").transform;
        Run("drag LevelList 0 30");
        Assert.Equal(30f, content.localPosition.y);
        // A further 100 takes the list past its bound; after 60 frames it has settled back at 40.
        Run("drag LevelList 0 100", "wait 60");
        Assert.Equal(40f, content.localPosition.y);
    }

    [Theory]
    [InlineData(1, "Survive for 20 seconds")]
    [InlineData(3, "Survive for 30 seconds with fewer than 3 crashes")]
    public void LevelInfo_ShowsTheNumberTheLocalisedWinConditionAndTheHighScore(int level, string condition)
    {
        // The key is the prefix plus the level number, for example LEVEL_SCORE_KEY_Type01 for
        // level 1. Launch(6) opens every level, so any of them can be picked.
        PlayerPrefs.SetFloat("LEVEL_SCORE_KEY_Type0" + level, 12.5f);
        Launch(6);
        Run("click Levels", "wait 20", "click LevelItem " + level, "wait 20");
        Assert.Equal("LEVEL 0" + level, Text("LevelName"));
        Assert.Equal(condition, Text("WinCondition"));
        Assert.Equal("12.5", Text("HighScore"));
    }

    [Fact]
    public void Localization_ChineseSystemTakesTheChineseColumn_MissingKeyAnswersTheKey()
    {
        // Set before Launch, so localisation uses the Chinese column from the start.
        Application.systemLanguage = SystemLanguage.ChineseSimplified;
        Launch();
        Run("click Levels", "wait 20", "click LevelItem 1", "wait 20");
        Assert.Equal("生存20秒", Text("WinCondition"));
        // A key missing from the table comes back unchanged, with or without an argument.
        Assert.Equal("NoSuchKey", Singleton<Localization>.instance.GetLable("NoSuchKey"));
        Assert.Equal("NoSuchKey", Singleton<Localization>.instance.GetLable("NoSuchKey", "5"));
    }

    [Theory]
    [InlineData(1, "SPEED UP", 0.015f, 0, 0)]
    [InlineData(7, "POWER UP", 0, 1.5f, 0)]
    [InlineData(0, "RECOVERY SPEED UP", 0, 0, 0.0045f)]
    public void PowerUpOffer_Ok_ShowsTheVideo_GrantsTheChosenBoostForThisRunOnly(int seed, string boost, float dSpeed, float dPower, float dRecover)
    {
        Launch();
        float speed = Data.PlayerSpeed, power = Data.MaxTimeBack, recover = Data.RecoverSpeed;
        // The offer draws its boost from UnityEngine.Random, so seeding it before Start fixes
        // which of the three boosts the case expects.
        UnityEngine.Random.InitState(seed);
        Run("click Levels", "wait 20", "click LevelItem 1", "wait 20", "click Start");
        Assert.Equal(boost, Text("PowerUpText"));
        Run("click PowerUpOk");
        Assert.Matches("rewarded video shown|show rewardedVideo finished", Out.ToString());
        Assert.Equal(TimeStateEnum.GoOn, Data.TimeState);
        Assert.False(On("StartWithPowerUpUI"));
        Assert.Equal(dSpeed, Data.PlayerSpeed - speed, 4);
        Assert.Equal(dPower, Data.MaxTimeBack - power, 4);
        Assert.Equal(dRecover, Data.RecoverSpeed - recover, 4);

        Lose();
        // After the run is lost all three values are back as they were, so the boost lasted only
        // that run.
        Assert.Equal((speed, power, recover), (Data.PlayerSpeed, Data.MaxTimeBack, Data.RecoverSpeed));
    }

    [Fact]
    public void GameOver_InterstitialOnTheFirstThirdAndFifthOnly()
    {
        Launch();
        // Counts interstitial lines from either ad network's log wording.
        int Shown() => Regex.Matches(Out.ToString(), "interstitial shown|show video finished").Count;
        Play(1);
        Run("wait 20");
        Lose();
        Assert.Equal(1, Shown());
        // After the first loss, four more losses give running totals of 1, 2, 2 and 3. The
        // interstitial is therefore shown on the first, third and fifth game over only.
        foreach (int shown in new[] { 1, 2, 2, 3 })
        {
            Run("click Replay", "click PowerUpClose", "wait 30");
            Lose();
            Assert.Equal(shown, Shown());
        }
        Assert.Equal(5, Data.GameOverTimes);
    }

    [Fact]
    public void Store_UpgradeRefusedBelowThePrice_BuyingRaisesTheSharedSavedPrice()
    {
        Launch();
        Run("click Store");
        Assert.All(new[] { "SpeedUpPrice", "PowerUpPrice", "RecoverySpeedUpPrice" }, p => Assert.Equal("500 Coins", Text(p)));
        // The player starts with 800 coins. Buying speed at 500 leaves 300, raises the speed from
        // 0.07 to 0.072, and lifts the one shared price of all three upgrades to 700.
        Run("click StoreSpeedUp");
        Assert.Equal(300, Data.PlayerMoney);
        Assert.Equal(0.072f, Data.PlayerSpeed, 4);
        Assert.Equal(0.072f, PlayerPrefs.GetFloat("PLAYER_SPEED_KEY"), 4);
        Assert.Equal("700 Coins", Text("RecoverySpeedUpPrice"));
        Assert.Equal(700, PlayerPrefs.GetInt("CURRENT_PRICE_KEY"));
        Assert.Equal("Coins : 300", Text("StoreCoins"));
        Assert.Equal("300", Text("Coins"));

        // 300 coins are below the 700 price, so the recovery upgrade is refused and nothing
        // changes.
        Run("click StoreRecoverySpeedUp");
        Assert.Equal(300, Data.PlayerMoney);
        Assert.Equal(0.025f, Data.RecoverSpeed);
        Assert.Equal("700 Coins", Text("PowerUpPrice"));
    }

    [Theory]
    [InlineData("google", 800)]
    [InlineData("google paid", 2800)]
    [InlineData("google paid, receipt for another app", 800)]
    [InlineData("test", 2800)]
    public void Store_CoinPack_PaysOnlyWhenTheStorePaysAValidReceipt(string store, int coins)
    {
        if (store == "test")
            IAPManager.instance.InitPlatform(IapEnum.Test, null);
        UnityPurchasing.TestStorePays = store.StartsWith("google paid");
        Launch();
        bool otherApp = store.EndsWith("another app");
        if (otherApp)
            Application.identifier = "com.example.copy";
        Run("click Store", "click BuyCoins");
        Assert.Equal(coins, Data.PlayerMoney);
        Assert.Equal(store == "google", Out.ToString().Contains("Purchase Fail + PaymentDeclined"));
        Assert.Equal(otherApp, Out.ToString().Contains("Invalid receipt, not unlocking content"));
    }

    [Fact]
    public void WatchVideo_EachNetworksRewardAddsCoins_WithBothUsedARunStartsWithoutTheOffer()
    {
        Launch();
        // Sets the first network's reward to 250, so the total can show that each network paid
        // once.
        RewardBasedVideoAd.RewardAmount = 250;
        Run("click Store", "click StoreWatchAd", "click Watch");
        Assert.False(On("WatchVideoUI"));
        // The first video uses up its network, so the second comes from the other (Unity Ads pays 500).
        Run("click StoreWatchAd", "click Watch");
        Assert.Equal(800 + 250 + 500, Data.PlayerMoney);

        // With both networks used up, Endless skips the power-up offer and starts at once.
        Run("click StoreClose", "click Endless");
        Assert.Equal(TimeStateEnum.GoOn, Data.TimeState);
        Assert.False(On("StartWithPowerUpUI"));
    }

    [Fact]
    public void Share_TwitterCarriesTheLocalisedText_FacebookTheStorePage()
    {
        Launch();
        Play(1);
        Lose();
        // The store page link, percent-encoded as it appears in both share URLs.
        const string page = "https%3A%2F%2Fplay.google.com%2Fstore%2Fapps%2Fdetails%3Fid%3Dcom.example.rewind";
        Run("click Share");
        Assert.True(On("SharePanel"));
        Run("click Twitter", "wait 2");
        Assert.False(On("SharePanel"));
        Assert.Contains("OpenURL: https://twitter.com/intent/tweet?text=Come%20and%20play%20with%20me%21&url=" + page, Out.ToString());
        Run("click Share", "click Facebook", "wait 2");
        Assert.Contains("OpenURL: https://www.facebook.com/sharer/sharer.php?u=" + page, Out.ToString());
    }

    [Fact]
    public void Quit_EscapeOpensTheDialogAndFreezesTime_CancelResumes_OkQuits()
    {
        Launch();
        Play(1);
        Run("press Escape");
        Assert.True(On("QuitDialog"));
        // Time is read around 10 frames: it is unchanged while the dialog is open and larger once
        // Cancel has closed it.
        float frozen = Now;
        Run("wait 10");
        Assert.Equal(frozen, Now);
        Run("click QuitCancel", "wait 10");
        Assert.False(On("QuitDialog"));
        Assert.True(Now > frozen);
        Assert.False(Application.IsQuitting);
        Run("press Escape", "click QuitOk");
        Assert.True(Application.IsQuitting);
    }

    [Theory]
    [InlineData(RuntimePlatform.Android)]
    [InlineData(RuntimePlatform.WindowsPlayer)]
    public void Analytics_EventsGoToTheAndroidBridgeOnAndroid(RuntimePlatform platform)
    {
        Application.platform = platform;
        Launch();
        Play(1);
        bool android = platform == RuntimePlatform.Android;
        Assert.Equal(android, Out.ToString().Contains("android: com.example.rewind.Firebase.logEvent(屏幕浏览, WatchVideoToBoostUI)"));
        Assert.Equal(android, Out.ToString().Contains("android: com.example.rewind.Firebase.logEvent(WatchVideoToBoostUI, 点击, Close)"));
        // Checks that nothing at all reaches the Android bridge off Android, not only these two
        // events.
        Assert.Equal(android, Out.ToString().Contains("android:"));
    }

    [Fact]
    public void AdTestPanels_GuiButtonsDriveTheAdManager()
    {
        Launch();
        // gui steps press on-screen test buttons by their labels; the reward video is shown after
        // an ad platform has been added.
        Run("gui Add Ad Platform", "gui Show Reward Video Ad");
        Assert.Contains("SDLFKJDF", Out.ToString());
        Run("gui Open Intersitial Ad");
        Assert.Matches("interstitial shown|show video finished", Out.ToString());
    }

    [Fact]
    public void TweenSamples_MoveTheirCubes()
    {
        // Built without Launch so the sample tweens are read at known frame counts. CubeA and
        // CubeB are compared to one decimal place after 25 frames, and Cube within 0.1 after 50.
        GameScene.Build();
        Run("wait 25");
        Assert.Equal(-4f, GameScene.Find("CubeA").transform.position.x, 1);
        Assert.Equal(1f, GameScene.Find("CubeB").transform.position.y, 1);
        Run("wait 25");
        var cube = GameScene.Find("Cube").transform;
        Assert.Equal(new[] { 2f, 2f, 135f }, new[] { cube.position.x, cube.position.y, cube.eulerAngles.y }, (a, b) => System.Math.Abs(a - b) < 0.1f);
    }
}
