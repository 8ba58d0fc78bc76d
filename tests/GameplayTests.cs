using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : Play
{
    static string Timer => Get<Text>("Canvas/Timer/TimeText").text;
    static float Fill(string bar) => Find("Canvas/" + bar).transform.GetChild(0).GetComponent<Image>().fillAmount;
    /// <summary>
    /// The countdown's starting seconds come from the first pickup's numSec: SetTimer(61f) followed
    /// by Drive shows 1:00 in Job11.
    /// </summary>
    static void SetTimer(float seconds) => Get<PointModel>("Pickups/Pickup1").numSec = seconds;

    /// <summary>
    /// Each hit touches and then parts the two objects, so every hit begins a new contact; the
    /// rival defaults to the suspect car.
    /// </summary>
    static void Hit(int times, string rival = "SuspectCar")
    {
        for (int i = 0; i < times; i++)
        {
            Touch("HitTrigger", rival);
            Part("HitTrigger", rival);
        }
    }

    [Fact]
    public void Job10_LevelStartSetsUpTheSavedLevelAndVehicle()
    {
        StartLevel(2, taxi: 2);
        Assert.True(Shown("Levels/Level_2/Pickups/Pickup1") && !Shown("Levels/Level_2/Pickups/Pickup2") && Shown("TrafficJam"));
        Assert.False(Shown("Levels/Level_1") || Shown("TrafficJam2"));
        Assert.Equal(Find("Level_2/Spawn").transform.position.x, Taxi.transform.position.x);
        Assert.Equal("Taxi2(Clone)", Taxi.name);
        Assert.Same(Taxi, Get<RCC_Camera>("RCCCamera").playerCar);
        Assert.Same(Taxi, Get<bl_MiniMap>("MiniMap").m_Target);
        Assert.Same(Taxi.GetComponent<RCC_CarControllerV3>(), Get<RCC_DashboardInputs>("Dashboard").carController);
        Assert.Equal("100", Get<Text>("CoinsText").text);
        Assert.Equal(LightShadows.Soft, Get<Light>("Light").shadows);
        Assert.Equal(Get<LevelModel>("Level_2").levelText, Get<Text>("ObjectiveDialog/LevelText").text);
        Assert.True(Playing("GamePlayNormal"));
    }

    [Theory]
    [InlineData(1, "CoinBar_collected")]
    [InlineData(3, "RingsBar_collected")]
    [InlineData(4, "StuntBar_collected")]
    [InlineData(5, "TaskBar_collected")]
    public void ChallengeLevelsShowTheirBarAndTheAtvTexture(int level, string bar)
    {
        // Set before the start, texture number 2 gives the ATV material the texture AtvTexture2,
        // and each challenge level here spawns the ATV.
        GameConstants.textureNo = 2;
        StartLevel(level, challenge: true);
        Assert.True(Shown(bar));
        Assert.Equal("Atv(Clone)", Taxi.name);
        Assert.Equal("AtvTexture2", Get<VehicleManagerController>("VehicleManager").Atv_Mat.mainTexture.name);
        Assert.True(level != 4 || Shown("TrafficJam2"));
    }

    [Fact]
    public void ShadowsGoOffUnder3500MbAndEveryFifthStartAsksForARating()
    {
        int memory = SystemInfo.systemMemorySize;
        SystemInfo.systemMemorySize = 3000;
        // RateCount 3 makes the second start below the fifth, so the dialog is hidden after the
        // first StartLevel and shown after the second.
        PlayerPrefs.SetInt("RateCount", 3);
        StartLevel(1);
        SystemInfo.systemMemorySize = memory;
        Assert.Equal(LightShadows.None, Get<Light>("Light").shadows);
        Assert.False(Shown("RateUsDialog"));
        StartLevel(1);
        Assert.True(Shown("RateUsDialog"));
        Hud.RateNeverClicked();
        for (int i = 0; i < 5; i++) StartLevel(1);
        Assert.False(Shown("RateUsDialog"));
    }

    [Fact]
    public void Job21_RateUsDialog()
    {
        PlayerPrefs.SetInt("RateCount", 4);
        StartLevel(1);
        Hud.RemindMeLaterClicked();
        Assert.False(Shown("RateUsDialog"));
        Hud.RateUsClicked();
        Assert.Contains("OpenURL " + ConsoliAds.Instance.RateUsURL(), Log);
    }

    [Fact]
    public void Job11_TimerCountsDownToTheFailDialog()
    {
        StartLevel(1);
        SetTimer(61f);
        Drive();
        Assert.True(Shown("GameControls"));
        Assert.Equal("1:00", Timer);
        // 61 seconds are 3050 frames; the time-over screen comes first, and the fail dialog
        // replaces it 2 seconds later.
        Host.Run(61f);
        Assert.Equal("0:00", Timer);
        Assert.True(Shown("TimeOverScreen") && !Shown("LevelFailDialog"));
        Host.Run(2f);
        Assert.True(Shown("LevelFailDialog") && !Shown("TimeOverScreen") && Playing("LevelFail"));
        // The fail dialog drops timeScale to 0.001 rather than 0, the same value the pause dialog
        // uses in Job20.
        Assert.Equal(0.001f, Time.timeScale);
        Assert.Contains("Ad: Interstitial shown", Log);
    }

    [Theory]
    [InlineData(1, false)]
    [InlineData(4, true)]
    [InlineData(5, true)]
    public void ATimerOfZeroRaisesTimeOverASuccessOnSpyAndCriminalLevels(int level, bool success)
    {
        StartLevel(level);
        // With no time on the clock Drive runs straight into time-over; levels 4 and 5 count it as
        // success, level 1 does not, and the pickup goes away in each case.
        SetTimer(0f);
        Drive();
        Assert.Equal(success, Shown("LevelCompleteDialog"));
        Assert.False(Shown("Pickup1"));
    }

    [Fact]
    public void Job12_PickupFillsInTwoSecondsAndBringsTheDropOff()
    {
        StartLevel(1);
        Drive();
        Touch("Taxi1(Clone)", "Pickup1");
        Host.Run(1f);
        // After one of the two seconds the fill is about half; 0.45 to 0.55 leaves room for five
        // frames either way of the 100 a full fill takes.
        Assert.InRange(Get<Image>("ParkingFill").fillAmount, 0.45f, 0.55f);
        Part("Taxi1(Clone)", "Pickup1");
        Assert.False(Shown("ParkingFill"));
        Park("Pickup1");
        Assert.False(Shown("GameControls") || Shown("Pickup1") || Shown("Taxi1(Clone)/Rider0"));
        // The rider and drop-off appear 0.5 seconds after parking and the controls return 3
        // seconds after it, with no suspect on this level.
        Host.Run(0.5f);
        Assert.True(Shown("Taxi1(Clone)/Rider0") && Shown("DropOffs/DropOff1") && !Shown("SuspectCar"));
        Host.Run(2.5f);
        Assert.True(Shown("GameControls"));
    }

    [Theory]
    [InlineData(3, "SuspectCar")]
    [InlineData(4, "SuspectCar")]
    [InlineData(5, "PoliceCar")]
    public void CopAndSpyLevelsBringTheSuspectCriminalLevelsThePolice(int level, string rival)
    {
        StartLevel(level);
        Drive();
        Park("Pickup1");
        Assert.Equal(Find("Level_" + level + "/RivalSpawn").transform.position.z, Find(rival).transform.position.z);
        Host.Run(0.5f);
        // Half a second later levels 4 and 5 show both the drop-off and the arrow, while level 3
        // does not show both; another half second on, only level 4 keeps its arrow.
        Assert.Equal(level != 3, Shown("DropOff1") && Shown("Arrow"));
        Host.Run(0.5f);
        Assert.Equal(level == 4, Shown("Arrow"));
    }

    [Fact]
    public void Job13_DropOffOfTheLastCustomerCompletesTheLevel()
    {
        StartLevel(2);
        Drive();
        Park("Pickup1");
        Host.Run(0.5f);
        Park("DropOff1");
        Assert.True(Shown("Pickup2") && !Shown("DropOffs") && !Shown("LevelCompleteDialog"));
        Park("Pickup2");
        Host.Run(0.5f);
        Park("DropOff2");
        Assert.True(Shown("LevelCompleteDialog") && Playing("LevelComplete") && !Playing("GamePlayNormal"));
        Assert.Equal("200", Get<Text>("CoinsText").text);
        Assert.Equal(3, Pref("LevelUnlocked"));
        var timer = Timer;
        Host.Run(2f);
        Assert.Equal(timer, Timer);
    }

    [Theory]
    [InlineData(10, false, "LevelUnlocked", 10)]
    [InlineData(5, true, "LevelUnlocked_Challenge", 5)]
    public void TheLastLevelUnlocksNoFurtherAndNextStaysOnIt(int level, bool challenge, string key, int cap)
    {
        StartLevel(level, challenge);
        // Levels 10 and 5 are the last normal and challenge levels, so completing them leaves the
        // unlock key at that number instead of one higher.
        Hud.ShowCompleteDialog();
        Assert.Equal(cap, Pref(key));
        Hud.NextLevel();
        Host.Frame();
        Assert.Equal(cap, Pref(challenge ? "CurrentLevel_Challenge" : "CurrentLevel"));
    }

    [Theory]
    [InlineData(false, "LevelUnlocked", 8)]
    [InlineData(true, "LevelUnlocked_Challenge", 4)]
    public void ReplayingAnEarlierLevelKeepsTheLaterOnesUnlocked(bool challenge, string key, int unlocked)
    {
        PlayerPrefs.SetInt(key, unlocked);
        StartLevel(2, challenge);
        Hud.ShowCompleteDialog();
        Assert.Equal(unlocked, Pref(key));
    }

    [Fact]
    public void Job14_ArrowShowsWhileTheDropOffIsOutOfView()
    {
        StartLevel(1);
        Drive();
        Park("Pickup1");
        Host.Run(0.6f);
        Assert.True(Shown("Arrow"));
        // Host.Seen messages the Dot's scripts only when its renderer's visibility actually
        // changes, so each call here flips it and the arrow follows.
        Host.Seen(Find("DropOff1/Dot"), true);
        Assert.False(Shown("Arrow"));
        Host.Seen(Find("DropOff1/Dot"), false);
        Assert.True(Shown("Arrow"));
    }

    [Fact]
    public void Job15_HitsOnACopLevelCatchTheSuspect()
    {
        StartLevel(3);
        Drive();
        Park("Pickup1");
        Hit(1);
        // One hit takes the damage bar from 1 to 0.8, so each costs 0.2: four hits leave 0.2 and
        // the fifth catches the suspect.
        Assert.Equal(0.8f, Fill("DamageBar"), 3);
        Hit(3);
        Assert.False(Shown("LevelCompleteDialog"));
        Hit(1);
        Assert.True(Shown("LevelCompleteDialog"));
    }

    [Theory]
    [InlineData(false, 2, 7)]
    [InlineData(true, 1, 9)]
    public void TheTaxisStrengthInHitsIsBusted(bool challenge, int taxi, int strength)
    {
        PlayerPrefs.SetInt("Taxi" + taxi + "Strength", strength);
        StartLevel(challenge ? 1 : 5, challenge, taxi);
        Drive();
        Park("Pickup1");
        Host.Run(0.5f);
        // Challenge levels bring no rival, so their hits come as the hit trigger reports them.
        void Hits(int times) { for (int i = 0; i < times; i++) if (challenge) VehicleDelegates.Instance.CarHit(); else Hit(1, "PoliceCar"); }
        // For strength 7 the first six hits keep the drop-off and the seventh busts the taxi; the
        // challenge run with strength 9 needs nine.
        Hits(strength - 1);
        Assert.True(Shown("DropOff1"));
        Hits(1);
        Assert.False(Shown("DropOff1") || Shown("DropOffs"));
        Get<LevelController>("Levels").customerReachedDestination();
        Assert.False(Shown("LevelCompleteDialog"));
    }

    [Fact]
    public void Job16_FiveSecondsInDangerIsCriminal()
    {
        StartLevel(5);
        Drive();
        Park("Pickup1");
        Host.Run(0.5f);
        Touch("DangerTrigger", "PoliceCar");
        Assert.True(Shown("DangerBar_Active") && Shown("DangerImageScreen") && !Shown("DangerBar_Deactive"));
        // 4.5 seconds inside and then leaving falls short of five, and the following 5 seconds
        // outside do not count toward it.
        Host.Run(4.5f);
        Part("DangerTrigger", "PoliceCar");
        Assert.True(Shown("DangerBar_Deactive") && !Shown("DangerImageScreen"));
        Host.Run(5f);
        Assert.True(Shown("DropOff1"));
        Touch("DangerTrigger", "PoliceCar");
        Host.Run(5f);
        Assert.False(Shown("DropOff1"));
    }

    [Fact]
    public void LeavingTheDangerTriggerFromTheFourthTimeOnEndsIt()
    {
        StartLevel(5);
        Drive();
        Park("Pickup1");
        Host.Run(0.5f);
        // Entering and leaving at once each time: the first three exits leave the drop-off up, the
        // fourth removes it.
        for (int i = 1; i <= 4; i++)
        {
            Assert.True(Shown("DropOff1"));
            Touch("DangerTrigger", "PoliceCar");
            Part("DangerTrigger", "PoliceCar");
        }
        Assert.False(Shown("DropOff1"));
    }

    [Fact]
    public void Job17_ARivalOutOfSightForThreeSecondsIsLost()
    {
        StartLevel(4);
        Drive();
        Park("Pickup1");
        Host.Run(0.5f);
        Touch("SightTrigger", "SuspectCar");
        Part("SightTrigger", "SuspectCar");
        Host.Run(2f);
        Touch("SightTrigger", "SuspectCar");
        Host.Run(2f);
        Assert.True(Shown("DropOff1"));
        Part("SightTrigger", "SuspectCar");
        // A traffic car in the sight trigger does not count as seeing the suspect, so 3 seconds
        // with only it inside lose the suspect, where 2 seconds out of sight earlier did not.
        Touch("SightTrigger", "TrafficCar");
        Host.Run(3f);
        Assert.False(Shown("DropOff1"));
    }

    [Fact]
    public void Job18_FallingSlowsTimeThenFails()
    {
        StartLevel(1);
        Drive();
        Touch("FallZone", "Taxi1(Clone)");
        // Falling sets timeScale to 0.2, so each frame adds only 0.004 seconds of scaled time.
        Assert.Equal(0.2f, Time.timeScale);
        Assert.Equal(RCC_Camera.CameraMode.CINEMATIC, Get<RCC_Camera>("RCCCamera").cameraMode);
        // Host.Run counts unscaled seconds at 50 frames each, so the fail dialog lands between
        // frame 135 and frame 140 after the fall.
        Host.Run(2.7f);
        Assert.False(Shown("LevelFailDialog"));
        Host.Run(0.1f);
        Assert.True(Shown("LevelFailDialog"));
    }

    [Fact]
    public void Job19_EachCoinCountsOnceAndTheLastCompletesTheLevel()
    {
        StartLevel(1, challenge: true);
        Drive();
        Touch("Atv(Clone)", "Coin1");
        Assert.True(Playing("Coin") && !Get<MeshRenderer>("Coin1").enabled);
        Touch("Atv(Clone)", "Coin1");
        Assert.Equal("1", Get<Text>("CoinBar_collected/CountText").text);
        Touch("Atv(Clone)", "Coin2");
        Touch("Atv(Clone)", "Coin3");
        Host.Run(2.9f);
        Assert.False(Shown("LevelCompleteDialog"));
        Host.Run(0.1f);
        Assert.True(Shown("LevelCompleteDialog"));
    }

    [Fact]
    public void Job20_HudButtons()
    {
        StartLevel(1);
        Drive();
        Hud.ShowPauseDialog();
        Assert.True(Shown("PauseDialog") && !Playing("Bike") && Time.timeScale == 0.001f);
        Assert.Contains("Ad: Video shown", Log);
        Hud.ResumeGame();
        Assert.True(!Shown("PauseDialog") && Playing("Bike") && Time.timeScale == 1f);
        Hud.ChangeCamera();
        Assert.Equal(RCC_Camera.CameraMode.TOP, Get<RCC_Camera>("RCCCamera").cameraMode);
        Hud.RestartLevel();
        Host.Run(2.1f);
        Assert.True(Shown("ObjectiveDialog") && Shown("Level_1"));
        Hud.NextLevel();
        Host.Frame();
        Host.Frame();
        Assert.True(Shown("Level_2"));
        Hud.GotoMainMenu();
        Assert.True(Shown("Canvas/LoadingScreen"));
        Host.Frame();
        Assert.Equal("MainMenu", Host.SceneName);
    }

    [Fact]
    public void Job22_VideoRewardsGiveTimeAndFuel()
    {
        StartLevel(1);
        SetTimer(1f);
        Drive();
        // With 1 second on the clock, 3.1 seconds cover the time-over and the 2 seconds before the
        // fail dialog.
        Host.Run(3.1f);
        Hud.WatchVideoForTime();
        Assert.True(!Shown("LevelFailDialog") && Shown("GameControls") && Time.timeScale == 1f);
        // The time video adds 15 seconds: after 15.1 more the timer reads 0:00 again.
        Host.Run(15.1f);
        Assert.Equal("0:00", Timer);
        Host.Run(2f);
        Hud.WatchVideoForFuel();
        Assert.True(!Shown("LevelFailDialog") && Shown("FuelBar"));
        // Half a tank after 7.5 seconds means the fuel video gives 15 seconds of fuel, so 7.6 more
        // seconds run it out.
        Host.Run(7.5f);
        Assert.Equal(0.5f, Fill("FuelBar"), 2);
        Host.Run(7.6f);
        Assert.True(Shown("FuelEndedScreen"));
        Host.Run(2f);
        Assert.True(Shown("LevelFailDialog"));
    }

    [Fact]
    public void Job23_TrafficStopsForTrafficAndShowsItsChildForOthers()
    {
        StartLevel(2, wait: 0f);
        var car = Find("TrafficCar").transform;
        int still = 0, longest = 0;
        for (int i = 0; i < 1500 && (i < 1250 || still > 0); i++)
        {
            var before = car.position;
            Host.Frame();
            // Counts frames in a row in which the car did not move at all; the longest such run
            // must be about 150 frames, 3 seconds at 50 frames a second, and the loop goes past
            // frame 1250 only to finish a stop in progress.
            still = before.Equals(car.position) ? still + 1 : 0;
            longest = System.Math.Max(longest, still);
        }
        Assert.InRange(longest, 149, 151);
        Assert.NotEqual(0f, Find("Tyre1").transform.localRotation.eulerAngles.x);
        Touch("TrafficCar", "TrafficJam");
        var stopped = car.position;
        Host.Run(4f);
        Assert.Equal(stopped, car.position);
        Assert.False(Shown("TrafficCar/Alert"));
        Part("TrafficCar", "TrafficJam");
        Touch("TrafficCar", Taxi.name);
        Assert.True(Shown("TrafficCar/Alert"));
        Part("TrafficCar", Taxi.name);
        Assert.False(Shown("TrafficCar/Alert"));
        Host.Run(0.5f);
        Assert.NotEqual(stopped, car.position);
    }

    [Fact]
    public void Job24_MinimapFollowsTheVehicleUntilTouched()
    {
        StartLevel(1);
        var map = Find("MapCamera");
        Taxi.transform.position = new Vector3(-100, 5, 900);
        Host.Frame();
        // The map camera sits 350 above and 147 behind the vehicle: (-100, 5, 900) gives (-100,
        // 355, 753).
        Assert.Equal(new Vector3(-100, 355, 753), map.transform.position);
        // Touching the map switches it to a full-width view of size 930 and moves the camera off
        // the vehicle, to x -409.
        map.GetComponent<MapCameraController>().MapTouchStart(true);
        Host.Frame();
        Assert.Equal(930f, map.GetComponent<Camera>().orthographicSize);
        Assert.Equal(1f, map.GetComponent<Camera>().rect.width);
        Assert.Equal(-409f, map.transform.position.x);
    }

    [Fact]
    public void Job25_SoundsFollowTheirEvents()
    {
        StartLevel(1);
        var sounds = SoundDelegate.Instance;
        var events = new (string, System.Action<bool>)[] { ("GamePlayNormal", f => sounds.GamePlayNormalSound(f)),
            ("PoliceChase", f => sounds.GamePlayPoliceChaseSound(f)), ("CriminalChase", f => sounds.GamePlayCriminalChaseSound(f)),
            ("LevelComplete", f => sounds.LevelSuccessSound(f)), ("LevelFail", f => sounds.LevelFailSound(f)) };
        foreach (var (name, raise) in events)
        {
            raise(true);
            Assert.True(Playing(name));
            raise(false);
            Assert.False(Playing(name));
        }
        sounds.ButtonClickSound();
        sounds.coincollectedsound();
        sounds.StartBikeSounds();
        Assert.True(Playing("ButtonClick") && Playing("Coin") && Playing("Bike"));
        sounds.StopBikeSounds();
        Assert.False(Playing("Bike"));
    }
}
