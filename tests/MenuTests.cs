/*
 * Drives the menu scene and the services it starts: the steering choice, upgrades bought with
 * saved gold, the PlayerData save cycle, ad timing and debug panels, the cross-promotion banner,
 * share buttons and the rate-us window. Each test starts from prefs and static state wiped by the
 * base constructor. It loads a scene, taps buttons by object name, and checks objects, PlayerPrefs
 * keys, text fields or OpenURL lines in the captured console log. Static event handlers are either
 * removed before asserting or reset by the base constructor, so counters do not leak between
 * tests.
 */
using System;
using System.IO;
using TalroDor.VSRATE;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// The steering panel appears only on the first Play, and the wheel choice is stored as
    /// Steering 1. In the mission, the car maps types 1, 2 and 3 to wheel, accelerometer and
    /// neither, and saves the last type set.
    /// </summary>
    [Fact]
    public void FirstPlayLeadsToSteeringOnceAndTheChoiceIsSaved()
    {
        LoadMenu();
        Tap("PlayButton");
        Assert.NotNull(GameObject.Find("SteeringPanel"));
        Tap("WheelButton");
        Assert.Equal(1, PlayerPrefs.GetInt("Steering"));

        LoadMenu();
        Tap("PlayButton");
        Assert.Null(GameObject.Find("SteeringPanel"));
        Assert.NotNull(GameObject.Find("GameModePanel"));

        StartMission(1);
        RCCCarControllerV2 car = GameManager.instance.player.GetComponent<RCCCarControllerV2>();
        Assert.True(car.steeringWheelControl && !car.useAccelerometerForSteer);
        GameManager.instance.SetStereringType(2);
        Assert.True(!car.steeringWheelControl && car.useAccelerometerForSteer);
        GameManager.instance.SetStereringType(3);
        Assert.False(car.steeringWheelControl || car.useAccelerometerForSteer);
        Assert.Equal(3, PlayerPrefs.GetInt("Steering"));
    }

    /// <summary>
    /// Trace: 4000 saved gold at level 1 pays for two engine upgrades and one brake upgrade,
    /// leaving 0. The tow tap then buys nothing, so tow stays at level 1. The engine button shows
    /// level 3 with a next price of 3000, and the saved Breaks key reads 2.
    /// </summary>
    [Fact]
    public void UpgradesAreBoughtWithGoldAndMakeTheCarStronger()
    {
        Saved(4000);
        LoadMenu();

        Tap("EngineButton");
        Tap("EngineButton");
        Tap("BrakesButton");
        Tap("TowButton");

        Assert.Equal(0, PlayerData.Gold);
        Assert.Equal("0", Find<Text>("UpgradeMoney").text);
        Assert.Equal("3000", Find<Text>("EnginePrice").text);
        Assert.Equal("LEVEL 3", Find<Text>("EngineLevel").text);
        Assert.Equal("LEVEL 1", Find<Text>("TowLevel").text);
        Assert.Equal(2, PlayerPrefs.GetInt("Breaks"));

        // The saved levels reach the car: engine level 3 expects 1.3 times a 400 torque, brake
        // level 2 expects 1.2 times 2000, and tow level 1 expects an animation speed of 0.5.
        StartMission(1);
        RCCCarControllerV2 car = GameManager.instance.player.GetComponent<RCCCarControllerV2>();
        Assert.Equal(400f * 1.3f, car.engineTorque, 2);
        Assert.Equal(2000f * 1.2f, car.brake, 2);
        Assert.Equal(0.5f, car.anim.speed, 2);
    }

    /// <summary>
    /// Tap skips buttons whose interactable is false. From level 10, the first tap reaches 11 and
    /// turns the engine button off, so the second tap is ignored. The other upgrade buttons stay
    /// on.
    /// </summary>
    [Fact]
    public void TheLastUpgradeLevelTurnsItsButtonOff()
    {
        Saved(100000, upgradeLevel: 10);
        LoadMenu();

        Tap("EngineButton");
        Tap("EngineButton");

        Assert.Equal(11, PlayerData.engineLevel);
        Assert.False(Find<Button>("EngineButton").interactable);
        Assert.True(Find<Button>("TowButton").interactable);
    }

    /// <summary>
    /// A fresh PlayerData with nothing saved reports 999999999 gold, highest level 15 and steering
    /// 1. SaveData then LoadData restores 300 gold and engine level 4 over the changed values.
    /// ClearData followed by LoadData brings back the default gold.
    /// </summary>
    [Fact]
    public void ProgressStartsWithDefaultsAndIsSavedLoadedAndCleared()
    {
        int changes = 0;
        PlayerData data = new GameObject("PlayerData").AddComponent<PlayerData>();
        Assert.Equal(999999999, PlayerData.Gold);
        Assert.Equal(15, PlayerData.highestLevel);
        Assert.Equal(1, PlayerData.menuSteeringChoose);

        PlayerData.GoldChanged += () => changes++;
        PlayerData.Gold = 300;
        PlayerData.engineLevel = 4;
        data.SaveData();
        PlayerData.Gold = 5;
        PlayerData.engineLevel = 1;
        data.LoadData();
        Assert.Equal(300, PlayerData.Gold);
        Assert.Equal(4, PlayerData.engineLevel);
        Assert.Equal(2, changes);

        data.ClearData();
        data.LoadData();
        Assert.Equal(999999999, PlayerData.Gold);
    }

    /// <summary>
    /// Starting mission 0 starts the ad service and shows one interstitial. ShowNow leaves
    /// timeScale as it found it, 0 or 1, and audio volume ends at 1. Count trace: 1 at start, 3
    /// after the two ShowNow calls, 4 after one 241 second step. Mission 1's start adds a fifth,
    /// and a 241 second step there adds none, so only mission 0 shows timed ads.
    /// </summary>
    [Fact]
    public void AdsStartPauseTheGameWhileShownAndComeOnATimerOnMissionZero()
    {
        StartMission(0);
        Assert.Contains("Heyzap: started", Log);
        Assert.Equal(1, Count("Heyzap: interstitial ad shown"));

        Time.timeScale = 0;
        MIBEVO_Show.Instance.ShowNow();
        Assert.Equal(0f, Time.timeScale);
        Time.timeScale = 1;
        MIBEVO_Show.Instance.ShowNow();
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1f, AudioListener.volume);

        Engine.Step(241);
        Assert.Equal(4, Count("Heyzap: interstitial ad shown"));
        StartMission(1);
        Engine.Step(241);
        Assert.Equal(5, Count("Heyzap: interstitial ad shown"));
    }

    /// <summary>
    /// Without a debug build, a rewarded ad reports incomplete exactly once. In a debug build,
    /// ShowNow opens a panel saying Interstitial, and its close button removes the ad canvas.
    /// </summary>
    [Fact]
    public void DebugBuildsShowThePanelAndRewardedAdsReportIncomplete()
    {
        int incomplete = 0;
        Action count = () => incomplete++;
        MIBEVO_Show.IncentivizedIncomplited += count;
        StartMission(1);

        MIBEVO_Show.Instance.ShowIncentivized();
        MIBEVO_Show.IncentivizedIncomplited -= count;
        Assert.Equal(1, incomplete);

        Debug.isDebugBuild = true;
        MIBEVO_Show.Instance.ShowNow();
        Assert.Equal("Interstitial", Find<Text>("FakeMessageText").text);
        Tap("CloseButton");
        Assert.Null(GameObject.Find("AdCanvas"));

        // The timed ad on mission 0 shows the panel once per countdown.
        StartMission(0);
        Tap("CloseButton");
        Engine.Step(241);
        Tap("CloseButton");
        Frames(0);
        Assert.Null(GameObject.Find("AdCanvas"));
    }

    [Fact]
    public void BannerShowsAnotherGameAndOpensItsMarketPage()
    {
        string folder = Directory.CreateTempSubdirectory().FullName;
        byte[] png = { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R', 0, 0, 0, 32, 0, 0, 0, 16 };
        File.WriteAllBytes(Path.Combine(folder, "other.png"), png);
        File.WriteAllText(Path.Combine(folder, "gamemaveric_android.txt"),
            "file://" + folder + "/this.png;com.gamemaveric.towtruck\r\nfile://" + folder + "/other.png,com.other.game\r\n");
        // The banner URL is read from this variable while the menu loads, so it can be cleared
        // right after LoadMenu. Frames(0.2f) runs 12 steps so the file downloads can complete.
        Environment.SetEnvironmentVariable("TOWTRUCK_BANNER_URL", "file://" + folder + "/{0}_{1}.txt");
        LoadMenu();
        Environment.SetEnvironmentVariable("TOWTRUCK_BANNER_URL", null);
        Frames(0.2f);

        Canvas canvas = Find<Canvas>("BannerCanvas");
        Assert.True(canvas.enabled);
        Assert.Equal(32, Find<Image>("Banner").sprite.texture.width);
        // Tapping the banner opens the other game's market page and disables the banner canvas.
        Tap("Banner");
        Assert.Contains("OpenURL market://details?id=com.other.game", Log);
        Assert.False(canvas.enabled);

        // With an empty list, Show finds nothing to display, so the canvas stays off.
        File.WriteAllText(Path.Combine(folder, "gamemaveric_android.txt"), "");
        Find<CrossPromoBanner>("Banner").Show();
        Frames(0.2f);
        Assert.False(canvas.enabled);
        Directory.Delete(folder, true);
    }

    /// <summary>
    /// Share and privacy links follow Application.bundleIdentifier. The known id shares its own
    /// store page. An unknown id logs an Unknown account error when the menu loads. A third id
    /// shares a store link built from that id.
    /// </summary>
    [Fact]
    public void ShareButtonsOpenStoreLinksAndPrivacyFollowsTheCompany()
    {
        LoadMenu();
        Tap("FacebookButton");
        Tap("VkButton");
        Tap("PrivacyButton");

        string store = "https://play.google.com/store/apps/details?id=com.gamemaveric.towtruck";
        Assert.Contains("OpenURL http://m.facebook.com/sharer.php?u=" + store, Log);
        Assert.Contains("OpenURL http://vkontakte.ru/share.php?url=" + store + "&title=Tow%20Truck\n", Log.Replace("\r", ""));
        Assert.Contains("OpenURL http://studio-one.example/privacy/", Log);

        Application.bundleIdentifier = "com.unknownstudio.game";
        LoadMenu();
        Assert.Contains("Error: VelneTix.Utilites.GMSocialButtons: Unknown account", Log);

        Application.bundleIdentifier = "com.tow.truck";
        LoadMenu();
        Tap("FacebookButton");
        Assert.Contains("OpenURL http://m.facebook.com/sharer.php?u=https://play.google.com/store/apps/details?id=com.tow.truck", Log);
    }

    /// <summary>
    /// Star taps report their index through onNewratingEvent; stars up to the tapped one become
    /// opaque and later ones clear. The rate button opens the market page and hides the window, and
    /// the email button opens a mail link. The shade rejects raycasts, and closing flips the toggle
    /// text back.
    /// </summary>
    [Fact]
    public void RateUsWindowStarsAndButtons()
    {
        int rated = -1;
        StarsManager.OnNewratingEventHandler report = index => rated = index;
        StarsManager.onNewratingEvent += report;
        LoadMenu();

        Tap("RateToggle");
        Frames(0);
        Assert.Equal("Hide Rating Windows", Find<Text>("RateToggleText").text);
        Tap("Star2");
        StarsManager.onNewratingEvent -= report;
        Assert.Equal(2, rated);
        Assert.Equal(1f, Find<Image>("Star2").color.a);
        Assert.Equal(0f, Find<Image>("Star3").color.a);

        Tap("RateButton");
        Assert.Contains("OpenURL market://details?id=com.gamemaveric.towtruck", Log);
        Assert.False(RateUsManager.RateUsIsVisible());
        RateUsManager.ShowRateUsMessage();
        Tap("EmailButton");
        Assert.Contains("OpenURL mailto:support@studio-one.example", Log);
        RateUsManager.ShowRateUsMessage();
        Assert.False(Find<GraphicIgnoreRaycast>("Shade").IsRaycastLocationValid(new Vector2(1, 2), null));
        Tap("RateCloseButton");
        Frames(0);
        Assert.Equal("Show Rating Windows", Find<Text>("RateToggleText").text);
    }
}
