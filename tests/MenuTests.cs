/*
 * Checks the menu scenes: splash (0), main menu (1), vehicle selection (2), level selection (3)
 * and the GameOver scene (5). It also checks the ad, purchase and unlock prefs they read and
 * write. Each test begins with Play.Start, which resets the engine, the log and
 * VehicleSelection.modebool. Menu buttons are driven by console commands, and scene changes are
 * checked through Application.loadedLevel.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Play;

public class MenuTests
{
    [Fact]
    public void SplashLoadsTheMenuAfterTwoSecondsOfScaledTime()
    {
        // The splash is still showing at 1.9 seconds and the menu has loaded by 2.1 seconds.
        Start(0);
        Engine.Run(1.9f);
        Assert.Equal(0, Application.loadedLevel);
        Engine.Run(0.2f);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void MainMenuStartsWithDefaultsAndAdsAndReopensModeSelectionFromVehicleSelection()
    {
        Start(1);
        // A fresh menu defaults to the police side, with one level unlocked per vehicle, and sets
        // up the banner and start interstitial.
        Assert.Equal("police", PlayerPrefs.GetString("Selection"));
        foreach (var key in new[] { "Unlockedpolicebike", "Unlockedpolicecar", "Unlockedgangsterbike", "Unlockedgangstercar" })
            Assert.Equal(1, PlayerPrefs.GetInt(key));
        Assert.Contains("MoPubAds initBanner banner-unit centerBottom", Log);
        Assert.Contains("MoPubAds loadAd interstitial-start-unit", Log);
        Assert.Contains("MoPubAds showBanner", Log);
        Assert.False(Shown("ModeSelection"));

        // Going back from vehicle selection reloads the menu with ModeSelection already open,
        // unlike a fresh start.
        Do("MainMenu OnPlayClicked", "MainMenu modeselection", "VehicleSelection OnBack", "wait 0.02");
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(Shown("ModeSelection"));

        // With the remove-ads pref set, a reloaded menu must log no MoPubAds call at all.
        PlayerPrefs.SetInt(MoPubAds._RemoveAdPrefs, 1);
        Log.Clear();
        Engine.Load(1);
        Engine.Frame();
        Assert.DoesNotContain(Log, l => l.StartsWith("MoPubAds"));
    }

    [Fact]
    public void MainMenuButtonsOpenAndCloseModeSelectionSetTheSideAndLoadVehicleSelection()
    {
        Start(1);
        Do("MainMenu OnPlayClicked");
        Assert.True(Shown("ModeSelection"));
        Do("MainMenu onbackpressed");
        Assert.False(Shown("ModeSelection"));
        Do("MainMenu GangsterSelection");
        Assert.Equal("gangster", PlayerPrefs.GetString("Selection"));
        Do("MainMenu PoliceSelection");
        Assert.Equal("police", PlayerPrefs.GetString("Selection"));
        Do("MainMenu OnMoreApps");
        Assert.Contains("AGameUtils moreAppsLink", Log);
        Do("MainMenu modeselection");
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void EscapeOpensTheExitDialogOnlyOutsideModeSelection()
    {
        Start(1);
        Log.Clear();
        // Escape on the plain menu opens the exit dialog and shows the start interstitial. With
        // ModeSelection open, Escape does nothing.
        Do("key Escape", "wait 0.02");
        Assert.True(Shown("ExitDialog"));
        Assert.Contains("MoPubAds showAd interstitial-start-unit", Log);
        Do("MainMenu OnNo");
        Assert.False(Shown("ExitDialog"));
        Do("MainMenu OnPlayClicked", "key Escape", "wait 0.02");
        Assert.False(Shown("ExitDialog"));
        Do("MainMenu OnYes");
        Assert.True(Engine.Quitting);
    }

    /// <summary>
    /// Invokes the private static purchase-success delegate of IAPPlugin by reflection, as the
    /// store callback would. A handler must already be subscribed, which loading the menu provides.
    /// </summary>
    static void Purchase(string sku)
    {
        var field = typeof(IAPPlugin).GetField("onPurchaseSuccessfullEvent", BindingFlags.Static | BindingFlags.NonPublic);
        ((Action<string>)field.GetValue(null))(sku);
    }

    [Fact]
    public void RemoveAdsPurchaseHidesTheButtonStoresThePrefAndDestroysTheBanner()
    {
        Start(1);
        // An unrelated SKU leaves the button. Only the remove-ads SKU hides it, stores the pref
        // and destroys the banner.
        Purchase("other.sku");
        Assert.True(Shown("RemoveAds"));
        Purchase("garletor.removeads");
        Assert.False(Shown("RemoveAds"));
        Assert.Equal(1, PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs));
        Assert.Contains("MoPubAds destroyBanner", Log);

        // The GameOver scene also reads the pref and keeps its RemoveAds button hidden.
        Engine.Load(5);
        Engine.Frame();
        Assert.False(Shown("RemoveAds"));
    }

    [Fact]
    public void VehicleSelectionStepsBetweenTheSidesTwoVehiclesAndTurnsTheShownOne()
    {
        Start(1);
        Do("MainMenu modeselection", "wait 0.02");
        Assert.True(Shown("PoliceBike") && Shown("PolicePanel"));
        Assert.False(Shown("PoliceCar") || Shown("Prev"));
        var before = Get("PoliceBike").transform.rotation;
        Engine.Frame();
        // Checks that the shown vehicle turns every frame by comparing rotation before and after
        // one frame.
        Assert.NotEqual(before.y, Get("PoliceBike").transform.rotation.y);

        // Two Next presses still stop on the car, so stepping stops at the side's second vehicle.
        // Vehicle numbers run 1 to 2 for police and 3 to 4 for gangsters.
        Do("VehicleSelection OnNext", "VehicleSelection OnNext");
        Assert.True(Shown("PoliceCar") && Shown("Prev"));
        Assert.False(Shown("PoliceBike"));
        Assert.Equal(2, VehicleSelection.vehicle);
        Do("VehicleSelection OnPrev");
        Assert.True(Shown("PoliceBike"));
        Assert.False(Shown("Prev"));
        Assert.Equal(1, VehicleSelection.vehicle);

        PlayerPrefs.SetString("Selection", "gangster");
        Engine.Load(2);
        Do("VehicleSelection OnNext");
        Assert.True(Shown("GangsterCar") && Shown("GangsterPanel"));
        Assert.Equal(4, VehicleSelection.vehicle);
        // Selecting loads level selection and shows the start interstitial.
        Do("VehicleSelection OnSelect");
        Assert.Equal(3, Application.loadedLevel);
        Assert.Contains("MoPubAds showAd interstitial-start-unit", Log);
    }

    [Fact]
    public void LevelSelectionLoadsUnlockedLevelsAndShowsTheLockedDialogOtherwise()
    {
        Start(1);
        // The police car's levels sit on Panel2. Only level 1 is unlocked for it by default, so
        // choosing level 2 stores LevelID and then shows Locked.
        Do("MainMenu modeselection", "VehicleSelection OnNext", "VehicleSelection OnSelect", "wait 0.02");
        Assert.True(Shown("Panel2"));
        Assert.False(Shown("Panel1"));
        Do("LevelSelection SelectLevel 2", "LevelSelection OnSelect");
        Assert.Equal(2, PlayerPrefs.GetInt("LevelID"));
        Assert.True(Shown("Locked"));
        Do("LevelSelection okBtnClicked");
        Assert.False(Shown("Locked"));
        Do("LevelSelection OnBack");
        Assert.Equal(2, Application.loadedLevel);

        Do("VehicleSelection OnSelect", "LevelSelection SelectLevel 1");
        // OnSelect is called inside a frame so the Loading panel can be checked before the level
        // scene (4) replaces it.
        Engine.Frame(() =>
        {
            Get<LevelSelection>("LevelSelection").OnSelect();
            Assert.True(Shown("Loading"));
        });
        Assert.Equal(4, Application.loadedLevel);
    }

    [Fact]
    public void LocksShowOnEveryLevelPastTheVehiclesUnlockedCount()
    {
        Start(1);
        PlayerPrefs.SetString("Selection", "gangster");
        PlayerPrefs.SetInt("Unlockedgangsterbike", 2);
        Do("MainMenu modeselection", "VehicleSelection OnSelect", "wait 0.02");
        var buttons = Get("Panel3").transform;
        // With two levels unlocked, the lock child (first child of each button) shows on buttons 2
        // to 4 only, which are levels 3 to 5.
        for (int level = 0; level < 5; level++) Assert.Equal(level >= 2, buttons.GetChild(level).GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void RewardVideoShowsAtLevelFiveAndAWatchedVideoUnlocksOneMoreLevel()
    {
        Start(1);
        Do("MainMenu modeselection", "VehicleSelection OnSelect", "wait 0.02");
        Assert.False(Shown("VideoButton"));
        // The video button appears only once level 5 is selected and a video is loaded. Watching
        // raises just the selected vehicle's unlock count from 1 to 2.
        Do("LevelSelection SelectLevel 5", "RewardedVideoManager LoadVideo");
        Assert.True(Shown("VideoButton"));
        Do("RewardedVideoManager ShowVideo");
        Assert.Equal(2, PlayerPrefs.GetInt("Unlockedpolicebike"));
        Assert.Equal(1, PlayerPrefs.GetInt("Unlockedpolicecar"));
    }

    /// <summary>
    /// Stores the result and level the GameOver scene reads, then loads it and runs its first
    /// frame.
    /// </summary>
    static void Over(string result, int level)
    {
        PlayerPrefs.SetString("GameOver", result);
        PlayerPrefs.SetInt("LevelID", level);
        Engine.Load(5);
        Engine.Frame();
    }

    [Fact]
    public void GameOverUnlocksTheNextLevelAndAsksForARatingEveryThirdCompletionUntilReviewed()
    {
        Start(1);
        PlayerPrefs.SetInt("PoliceId", 1);
        // Completing level 1 unlocks level 2. Completing level 1 again does not raise it further.
        Over("LevelComplete", 1);
        Assert.Equal(2, PlayerPrefs.GetInt("Unlockedpolicebike"));
        Assert.True(Shown("LevelComplete") && Shown("Next") && !Shown("LevelFail") && !Shown("RateUs"));
        Over("LevelComplete", 1);
        Assert.Equal(2, PlayerPrefs.GetInt("Unlockedpolicebike"));
        // The third completion shows RateUs in place of Next. After a failure, three more
        // completions (the sixth overall) show it again.
        Over("LevelComplete", 5);
        Assert.True(Shown("RateUs") && !Shown("Next"));
        Do("GameOver OnCross");
        Assert.False(Shown("RateUs"));
        Over("LevelFail", 2);
        Assert.True(Shown("LevelFail") && !Shown("LevelComplete"));
        for (int n = 0; n < 3; n++) Over("LevelComplete", 2);
        Assert.True(Shown("RateUs"));
        // Reviewing stores RateUs as 1 and opens the rating link, after which three more
        // completions never prompt.
        Do("GameOver OnReview");
        Assert.Equal(1, PlayerPrefs.GetInt("RateUs"));
        Assert.Contains("AGameUtils rateUsLink", Log);
        for (int n = 0; n < 3; n++) Over("LevelComplete", 2);
        Assert.False(Shown("RateUs"));

        // Next loads the level scene with LevelID advanced from 2 to 3.
        Do("GameOver OnNext");
        Assert.Equal((4, 3), (Application.loadedLevel, PlayerPrefs.GetInt("LevelID")));
        Over("LevelFail", 3);
        // Within the restart frame the Loading panel is shown and the music disabled. The level
        // scene loads by the end of it.
        Engine.Frame(() =>
        {
            Get<GameOver>("GameOver").OnRestart();
            Assert.True(Shown("Loading") && !Get<AudioSource>("Music").enabled);
        });
        Assert.Equal(4, Application.loadedLevel);
        Over("LevelFail", 3);
        Do("GameOver OnHome");
        Assert.Equal(1, Application.loadedLevel);
    }
}
