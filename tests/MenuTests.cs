/*
 * Tests drive the front-end menus by calling the button handlers directly, in the order a player
 * would click them, and check which objects are shown, what PlayerPrefs hold, what the captured
 * console log contains and which scene is loaded. Each test begins from the base class's fresh
 * state: prefs cleared, no paid items, MainMenu loaded and one frame run, so first-launch seeding
 * has already happened. Control moves from the main menu through mode, drive, vehicle and level
 * selection into a gameplay scene. A purchase is simulated by adding its item id to
 * PELDERIXInAppPurchases.paid before clicking again.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    /// <summary>
    /// Looked up anew on each read, so they must only be used while that panel is shown; Shown
    /// treats a null Find as hidden, and GetComponent would then fail.
    /// </summary>
    static MainMenuController Menu => Get<MainMenuController>("MainMenu");
    static LevelSelectionController Levels => Get<LevelSelectionController>("LevelSelection");

    /// <summary>Play, a mode, a driving mode and the first vehicle, as the player clicks them.</summary>
    static void ToLevelSelection(bool challenge = false)
    {
        Menu.PlayButtonClicked();
        var modes = Get<ModeSelectionController>("ModeSelection");
        if (challenge) modes.ChallengeButtonClicked(); else modes.CareerButtonClicked();
        Get<DriveSelector>("DriveSelection").selectFunMode();
        // The challenge mode has its own vehicle panel, so the object path is chosen by mode as
        // well as the handler.
        Get<VehicleSelectionController>(challenge ? "Challenge_VehicleSelection" : "VehicleSelection").SelectButtonClicked();
        // One frame runs after the last click, before a test inspects the level selection.
        Host.Frame();
    }

    [Fact]
    public void Job1_FirstLaunchSeedsOnlyWhileFirstTimeUserIsUnset()
    {
        // Values pair up by index with the keys. For example, only Taxi1 is unlocked, strengths
        // rise 5, 7, 10, 12, there are 100 coins, and both modes start at level 1.
        Assert.Equal(new[] { 1, 1, 0, 0, 0, 5, 7, 10, 12, 100, 1, 1, 1, 1 }, new[] { "CurrentTaxi", "Taxi1Unlocked",
            "Taxi2Unlocked", "Taxi3Unlocked", "Taxi4Unlocked", "Taxi1Strength", "Taxi2Strength", "Taxi3Strength", "Taxi4Strength",
            "MyCoins", "CurrentLevel", "CurrentLevel_Challenge", "LevelUnlocked", "LevelUnlocked_Challenge" }.Select(Pref));
        PlayerPrefs.SetInt("MyCoins", 40);
        // Loading the menu a second time must not seed again, so the 40 coins written above
        // survive.
        Host.Load("MainMenu");
        Host.Frame();
        Assert.Equal(40, Pref("MyCoins"));
    }

    [Fact]
    public void Job2_MainMenuButtons()
    {
        Menu.PlayButtonClicked();
        // Play both opens the mode selection and starts the shared button sound.
        Assert.True(Shown("ModeSelection") && Get<AudioSource>("ButtonSound").isPlaying);
        Menu.AboutUsButtonClicked();
        Menu.SettingButtonClicked();
        Assert.True(Shown("AboutUs") && Shown("Settings"));
        Menu.CloseAboutUs();
        Menu.CloseSettings();
        Assert.False(Shown("AboutUs") || Shown("Settings"));
        Menu.RateUsButtonClicked();
        Menu.MoreGames();
        Menu.PolicyButton();
        Menu.FbButton();
        Menu.UtubeButton();
        // Each rate, store, policy and social button is expected to log an OpenURL line with its
        // target; the rate and more-games targets come from the ad library, so the test follows
        // whatever it returns.
        foreach (var line in new[] { "Play Button Clicked", "OpenURL " + ConsoliAds.Instance.RateUsURL(), "Rate Button Clicked",
            "OpenURL " + ConsoliAds.Instance.MoreFunURL(), "More Games Button Clicked", "OpenURL http://studio.example/privacy-policy",
            "Privacy Policy Button Clicked", "OpenURL https://www.facebook.com/examplestudio", "OpenURL https://plus.google.com/" })
            Assert.Contains(line, Log);
    }

    [Fact]
    public void EscapeShowsTheExitAdOnceWhileHeldThenAgainAfterTwoSeconds()
    {
        // Twenty presses in a row while held produce a single exit ad; a second ad needs at least
        // two seconds of game time to pass.
        for (int i = 0; i < 20; i++) Host.Key(KeyCode.Escape);
        Assert.Single(Regex.Matches(Log, "exit ad"));
        Host.Run(2f);
        Host.Key(KeyCode.Escape);
        Assert.Equal(2, Regex.Matches(Log, "exit ad").Count);
    }

    [Fact]
    public void Job3_RemoveAdsHidesTheButtonOnlyWhenPaid()
    {
        Menu.RemoveAdsButtonClicked();
        // Without the purchase the click changes nothing and the button stays.
        Assert.True(Shown("MainMenu/BtnRemoveAds"));
        PELDERIXInAppPurchases.paid.Add("remove_ads");
        Menu.RemoveAdsButtonClicked();
        Assert.False(Shown("MainMenu/BtnRemoveAds"));
        // Once ads are removed, the exit ad is suppressed and a message is logged in its place.
        ConsoliPELDERIXUtills.showExitAd();
        Assert.Contains("exit ad not shown, ads removed", Log);
    }

    [Fact]
    public void Job4_ModeSelectionStoresTheModeAndOpensTheDriveSelection()
    {
        Menu.PlayButtonClicked();
        Get<ModeSelectionController>("ModeSelection").ChallengeButtonClicked();
        // The mode is saved as 1 for challenge and 0 for career.
        Assert.Equal(1, Pref("ModeSelection"));
        Assert.True(Shown("DriveSelection") && !Shown("ModeSelection"));
        // Back from the drive selection reopens the mode selection, so the next mode click can be
        // made.
        Get<DriveSelector>("DriveSelection").backPressed();
        Get<ModeSelectionController>("ModeSelection").CareerButtonClicked();
        Assert.Equal(0, Pref("ModeSelection"));
        Get<DriveSelector>("DriveSelection").backPressed();
        Get<ModeSelectionController>("ModeSelection").BackButtonClicked();
        Assert.False(Shown("ModeSelection"));
        Assert.True(Shown("MainMenu"));
    }

    [Fact]
    public void Job5_DriveSelectionSetsTheBehaviourAndOpensTheModesVehicles()
    {
        Menu.PlayButtonClicked();
        Get<ModeSelectionController>("ModeSelection").ChallengeButtonClicked();
        Get<DriveSelector>("DriveSelection").selectDriftingMode();
        // Drifting maps to the Drift behaviour and fun maps to SemiArcade, set on the shared RCC
        // settings instance.
        Assert.Equal(RCC_Settings.BehaviorType.Drift, RCC_Settings.Instance.behaviorType);
        Assert.True(Shown("Challenge_VehicleSelection") && !Shown("DriveSelection"));
        Get<VehicleSelectionController>("Challenge_VehicleSelection").BackButtonClicked();
        Get<DriveSelector>("DriveSelection").backPressed();
        Assert.True(Shown("ModeSelection"));
        Get<ModeSelectionController>("ModeSelection").CareerButtonClicked();
        Get<DriveSelector>("DriveSelection").selectFunMode();
        Assert.Equal(RCC_Settings.BehaviorType.SemiArcade, RCC_Settings.Instance.behaviorType);
        Assert.True(Shown("VehicleSelection"));
    }

    [Fact]
    public void Job6_VehicleSelectionRefusesALockedVehicle()
    {
        // Taxi3 is unlocked while Taxi2 stays locked from the seeds, so the locked and unlocked
        // cases sit side by side.
        PlayerPrefs.SetInt("Taxi3Unlocked", 1);
        Menu.PlayButtonClicked();
        Get<ModeSelectionController>("ModeSelection").CareerButtonClicked();
        Get<DriveSelector>("DriveSelection").selectFunMode();
        var vehicles = Get<VehicleSelectionController>("VehicleSelection");
        vehicles.NextButtonClicked();
        Assert.True(Shown("VehicleSelection/Taxi2") && !Shown("VehicleSelection/Taxi1") && Shown("VehicleSelection/IconLock"));
        // Selecting a locked vehicle does not open the level selection.
        vehicles.SelectButtonClicked();
        Assert.False(Shown("LevelSelection"));
        vehicles.NextButtonClicked();
        vehicles.SelectButtonClicked();
        // Vehicles are stored 1-based, so the third card saves 3.
        Assert.Equal(3, Pref("CurrentTaxi"));
        Assert.True(Shown("LevelSelection") && !Shown("VehicleSelection"));
        Levels.BackButtonClicked();
        Assert.True(Shown("VehicleSelection") && !Shown("LevelSelection"));
        // After Back from levels, selecting again still works, so the pair of panels toggles
        // repeatedly.
        vehicles.SelectButtonClicked();
        Assert.True(Shown("LevelSelection") && !Shown("VehicleSelection"));
        Levels.BackButtonClicked();
        vehicles.BackButtonClicked();
        Assert.True(Shown("DriveSelection") && !Shown("LevelSelection"));
    }

    [Fact]
    public void ChallengeVehicleIsStoredUnderTheChallengeKey()
    {
        ToLevelSelection(challenge: true);
        // In challenge mode the first vehicle is saved under its own key, not CurrentTaxi.
        Assert.Equal(1, Pref("CurrentTaxi_Challenge"));
        Assert.True(Shown("Challenge_LevelSelection"));
    }

    [Fact]
    public void Job7_LevelSelectionLoadsOnlyAnUnlockedLevel()
    {
        ToLevelSelection();
        // The first card has no Left button.
        Assert.False(Shown("LevelSelection/BtnLeft"));
        Levels.RightButtonClicked();
        // Just over a second lets the slide finish, leaving Card_2 centred at x 0.
        Host.Run(1.1f);
        Assert.Equal(0f, Find("LevelSelection/Card_2").transform.position.x);
        // Level 2 is locked because only level 1 is seeded as unlocked, so the disabled select
        // button replaces the live one.
        Assert.True(Shown("LevelSelection/IconLock") && Shown("LevelSelection/BtnSelect_Disabled") && !Shown("LevelSelection/BtnSelect"));
        Levels.SelectButtonClicked();
        Host.Frame();
        // Selecting a locked level loads nothing; the scene is still MainMenu after a frame.
        Assert.Equal("MainMenu", Host.SceneName);
        Levels.LeftButtonClicked();
        Assert.False(Shown("LevelSelection/IconLock") || Shown("LevelSelection/BtnLeft"));
        Levels.SelectButtonClicked();
        Assert.True(Shown("LevelSelection/LoadingScreen") && Get<AudioSource>("ButtonSound").isPlaying);
        // Selecting an unlocked level shows the loading screen and an ad placement, and loads
        // gameplay on the next frame.
        Assert.Contains("Ad: placement 5 shown", Log);
        Host.Frame();
        Assert.Equal("GamePlay", Host.SceneName);
        Assert.Equal(1, Pref("CurrentLevel"));
    }

    [Theory]
    [InlineData(false, 10, "LevelUnlocked", "GamePlay")]
    [InlineData(true, 5, "LevelUnlocked_Challenge", "GamePlay_Challenge")]
    public void LevelSelectionStopsAtTheModesLastLevelAndHidesUnlockAllWhenAllAreUnlocked(bool challenge, int last, string key, string scene)
    {
        PlayerPrefs.SetInt(key, last);
        ToLevelSelection(challenge);
        var levels = Get<LevelSelectionController>(challenge ? "Challenge_LevelSelection" : "LevelSelection");
        // From card 1, last − 1 Right clicks reach the last card, for example 9 clicks for
        // career's 10 levels.
        for (int i = 1; i < last; i++) levels.RightButtonClicked();
        // At the end Right disappears, and with every level unlocked neither the lock nor Unlock
        // All shows.
        Assert.False(Shown("BtnRight") || Shown("BtnUnlockAll") || Shown("IconLock"));
        levels.LeftButtonClicked();
        Assert.True(Shown("BtnRight"));
        levels.RightButtonClicked();
        levels.SelectButtonClicked();
        Host.Frame();
        Assert.Equal(scene, Host.SceneName);
        Assert.Equal(last, Pref(challenge ? "CurrentLevel_Challenge" : "CurrentLevel"));
    }

    [Theory]
    [InlineData(false, "unlock_career_levels", "LevelUnlocked", 10)]
    [InlineData(true, "unlock_challenge_levels", "LevelUnlocked_Challenge", 5)]
    public void Job8_UnlockAllBuysTheModesItem(bool challenge, string item, string key, int all)
    {
        ToLevelSelection(challenge);
        var levels = Get<LevelSelectionController>(challenge ? "Challenge_LevelSelection" : "LevelSelection");
        levels.UnlockAllButtonClicked();
        // Without payment the unlocked count stays at its seeded 1 and the button remains.
        Assert.Equal(1, Pref(key));
        Assert.True(Shown("BtnUnlockAll"));
        PELDERIXInAppPurchases.paid.Add(item);
        levels.UnlockAllButtonClicked();
        // After payment the mode's whole range unlocks: 10 for career, 5 for challenge.
        Assert.Equal(all, Pref(key));
        Assert.False(Shown("BtnUnlockAll"));
    }

    [Fact]
    public void Job9_RewardedVideoPlaysTheCardThatWasShowing()
    {
        ToLevelSelection();
        Levels.RightButtonClicked();
        Levels.RightButtonClicked();
        // Two Right clicks left card 3 showing, a locked level. The reward plays that card, so its
        // level is saved and loaded within 0.1 s.
        Levels.WatchVideo();
        Host.Run(0.1f);
        Assert.Equal("GamePlay", Host.SceneName);
        Assert.Equal(3, Pref("CurrentLevel"));
        Assert.True(Shown("Levels/Level_3"));
    }
}
