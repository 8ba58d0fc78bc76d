// The example's scenes: what the game's scene files would hold, built from the game's own
// components with their inspector fields set. No art and no game logic here.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Maps each scene name to a builder that creates that scene's objects; both gameplay names
    /// share GamePlay, and only the flag differs, which is true for "GamePlay_Challenge".
    /// </summary>
    public static void Register()
    {
        Host.Register("MainMenu", MainMenu);
        Host.Register("GamePlay", () => GamePlay(false));
        Host.Register("GamePlay_Challenge", () => GamePlay(true));
    }

    /// <summary>An active object by name, or by a path Parent/Child; null when there is none.</summary>
    public static GameObject Find(string path)
    {
        // The first name may match an active object anywhere in Host.Objects, not only a root.
        // Each later name steps to the first active child of that name, and once a step misses,
        // Aggregate carries null on, because Children(null) is empty. The first candidate whose
        // whole path resolves wins. For example, "IconLock" exists under both a vehicle screen and
        // a level screen, so the bare name returns whichever active one comes first, while
        // "VehicleSelection/IconLock" narrows it.
        var names = path.Split('/');
        return Host.Objects.Where(g => g.activeInHierarchy && g.name == names[0])
            .Select(g => names.Skip(1).Aggregate(g, (at, name) => Children(at).FirstOrDefault(c => c.activeInHierarchy && c.name == name)))
            .FirstOrDefault(g => g != null);
    }

    /// <summary>
    /// Children come in sibling index order. A null object yields none, which lets Find stop
    /// walking a path that has already missed.
    /// </summary>
    public static IEnumerable<GameObject> Children(GameObject g) =>
        g == null ? Enumerable.Empty<GameObject>() : Enumerable.Range(0, g.transform.childCount).Select(i => g.transform.GetChild(i).gameObject);

    /// <summary>
    /// The parent is set before the local position, so x and z are offsets from the parent, or
    /// world coordinates when there is no parent; y is always 0. The active flag comes last, and an
    /// inactive object keeps every child later made under it out of the active hierarchy that Find
    /// and Look walk.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged", float x = 0, float z = 0)
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.parent = parent?.transform;
        g.transform.localPosition = new Vector3(x, 0, z);
        g.SetActive(active);
        return g;
    }

    /// <summary>A panel with children by name: a name ending in Text gets a Text, in Fill an Image.</summary>
    static GameObject Panel(string name, GameObject parent, bool active, params string[] children)
    {
        // Only the panel takes the active flag; its children are always made active.
        var panel = Make(name, parent, active);
        foreach (var child in children.Select(c => Make(c, panel)))
        {
            // "TimeText" gets a Text, "FuelFill" gets an Image, and a name such as "BtnOk" gets
            // neither; no name can match both.
            if (child.name.EndsWith("Text")) child.AddComponent<Text>();
            if (child.name.EndsWith("Fill")) child.AddComponent<Image>();
        }
        return panel;
    }

    static GameObject Collider(string name, GameObject parent = null, bool active = true, string tag = "Untagged", float x = 0, float z = 0)
    {
        var g = Make(name, parent, active, tag, x, z);
        g.AddComponent<BoxCollider>();
        return g;
    }

    /// <summary>
    /// Returns the AudioSource rather than its object, because the controllers' sound fields hold
    /// sources.
    /// </summary>
    static AudioSource Sound(string name, GameObject parent) => Make(name, parent).AddComponent<AudioSource>();

    static void MainMenu()
    {
        // Only Canvas, ButtonSound and the MainMenu object with its two buttons start active;
        // every other screen starts hidden. One ButtonSound source is shared by every menu
        // controller built here.
        var canvas = Make("Canvas");
        var sound = Sound("ButtonSound", canvas);
        var menu = Make("MainMenu", canvas).AddComponent<MainMenuController>();
        menu.buttonSound = sound;
        menu.btnRateUs = Make("BtnRateUs", menu.gameObject);
        menu.btnRemoveAds = Make("BtnRemoveAds", menu.gameObject);
        menu.aboutUsScreen = Make("AboutUs", canvas, false);
        menu.SettingScreen = Make("Settings", canvas, false);
        var mode = Make("ModeSelection", canvas, false).AddComponent<ModeSelectionController>();
        menu.ModeSelectionCanvas = mode.gameObject;
        mode.buttonSound = sound;
        var drive = Make("DriveSelection", canvas, false).AddComponent<DriveSelector>();
        mode.driveSelection = drive.gameObject;
        // The links run both ways: ModeSelectionController opens DriveSelection, and
        // DriveSelection's backScreen points back at ModeSelection.
        drive.backScreen = mode.gameObject;
        // Career gets four vehicles, Taxi1 to Taxi4, and challenge gets one, Atv1, each with its
        // own level screen.
        drive.VehilceSelection = VehicleScreen("VehicleSelection", "LevelSelection", "Taxi", 4, canvas, drive, sound);
        drive.Challenge_VehilceSelection = VehicleScreen("Challenge_VehicleSelection", "Challenge_LevelSelection", "Atv", 1, canvas, drive, sound);
    }

    static GameObject VehicleScreen(string name, string levelName, string vehicle, int count, GameObject canvas, DriveSelector drive, AudioSource sound)
    {
        // Builds a vehicle selection screen and its level selection screen as inactive siblings
        // under the canvas, each referring to the other. It returns the vehicle screen's object.
        var screen = Make(name, canvas, false).AddComponent<VehicleSelectionController>();
        screen.driveSelection = drive.gameObject;
        screen.buttonSound = sound;
        // Vehicles are numbered from 1, so count 4 gives Taxi1 to Taxi4 at indices 0 to 3. This
        // matches VehicleSelectionController showing vehicles[currentVehicle - 1] for its 1-based
        // currentVehicle.
        screen.vehicles = Enumerable.Range(1, count).Select(i => Make(vehicle + i, screen.gameObject)).ToArray();
        screen.iconLock = Make("IconLock", screen.gameObject, false);

        var levels = Make(levelName, canvas, false).AddComponent<LevelSelectionController>();
        screen.levelSelection = levels.gameObject;
        levels.vehicleSelectionCanvas = screen.gameObject;
        levels.buttonSound = sound;
        levels.scrollSound = Sound("ScrollSound", levels.gameObject);
        // Three anchors sit at local x -800, 0 and 800.
        levels.positionLeft = Make("PositionLeft", levels.gameObject, x: -800).transform;
        levels.positionMain = Make("PositionMain", levels.gameObject).transform;
        levels.positionRight = Make("PositionRight", levels.gameObject, x: 800).transform;
        // Fills the public fields card_1 to card_10 by name through reflection. If a field were
        // absent, GetField would return null and SetValue would throw. Card_1 starts at x 0, the
        // main anchor, and the rest start at x 800, the right anchor.
        for (int i = 1; i <= 10; i++)
            typeof(LevelSelectionController).GetField("card_" + i).SetValue(levels, Make("Card_" + i, levels.gameObject, x: i == 1 ? 0 : 800));
        levels.loadingScreen = Make("LoadingScreen", levels.gameObject, false);
        levels.btnLeft = Make("BtnLeft", levels.gameObject);
        levels.btnRight = Make("BtnRight", levels.gameObject);
        levels.btnUnlockAll = Make("BtnUnlockAll", levels.gameObject);
        levels.btnSelect = Make("BtnSelect", levels.gameObject);
        levels.btnSelect_Disabled = Make("BtnSelect_Disabled", levels.gameObject, false);
        levels.iconLock = Make("IconLock", levels.gameObject, false);
        return screen.gameObject;
    }

    /// <summary>
    /// Challenge gives five levels instead of ten, all of them single-customer levels with no role,
    /// three coins in level 1 and a HUD coin total of 3. Of the HUD panels, only GameControls and
    /// DamageBar start active.
    /// </summary>
    static void GamePlay(bool challenge)
    {
        // Creation order is start order: GPUIController, SoundController, MapCameraController,
        // GameManagerController, LevelController, VehicleManagerController.
        var hud = Make("Canvas").AddComponent<GPUIController>();
        var canvas = hud.gameObject;
        hud.pauseDialog = Make("PauseDialog", canvas, false);
        hud.rateUsDialog = Make("RateUsDialog", canvas, false);
        hud.objectiveDialog = Panel("ObjectiveDialog", canvas, false, "Title", "Panel", "BtnOk", "LevelText");
        hud.levelFailDialog = Panel("LevelFailDialog", canvas, false, "Title", "Panel", "BtnRestart", "BtnMainMenu", "BtnTimeVideo", "VideoReward", "NormalReward");
        hud.levelCompleteDialog = Make("LevelCompleteDialog", canvas, false);
        hud.loadingScreenDialog = Make("LoadingScreen", canvas, false);
        hud.timeOverScreen = Make("TimeOverScreen", canvas, false);
        hud.fuelEndedScreen = Make("FuelEndedScreen", canvas, false);
        hud.gameControls = Make("GameControls", canvas);
        hud.timer = Panel("Timer", canvas, false, "TimeText");
        hud.fuelBar = Panel("FuelBar", canvas, false, "FuelFill");
        hud.damageBar = Panel("DamageBar", canvas, true, "DamageFill");
        hud.dangerBar_Deactive = Make("DangerBar_Deactive", canvas, false);
        hud.dangerBar_Active = Make("DangerBar_Active", canvas, false);
        hud.coinBar = Panel("CoinBar", canvas, false, "CoinsText");
        hud.CoinBar_collected = Panel("CoinBar_collected", canvas, false, "TotalText", "CountText");
        hud.RingsBar_collected = Panel("RingsBar_collected", canvas, false, "TotalText", "CountText");
        hud.StuntBar_collected = Panel("StuntBar_collected", canvas, false, "TotalText", "CountText");
        hud.TaskBar_collected = Make("TaskBar_collected", canvas, false);
        hud.dangerImageScreen = Make("DangerImageScreen", canvas, false);
        // ParkingFill and Arrow are not HUD fields. The one ParkingFill Image is handed to every
        // pickup's and drop-off's ParkingManagerController, and Arrow goes to the vehicle manager.
        var parkingFill = Make("ParkingFill", canvas, false).AddComponent<Image>();
        var arrow = Make("Arrow", canvas, false);
        // This matches the three coins made in challenge level 1 below; career keeps
        // GPUIController's own default.
        if (challenge) hud.totalCoins = 3;

        var sounds = Make("Sounds").AddComponent<SoundController>();
        sounds.gamePlaySound_Normal = Sound("GamePlayNormal", sounds.gameObject);
        sounds.gamePlaySound_PoliceChase = Sound("PoliceChase", sounds.gameObject);
        sounds.gamePlaySound_CriminalChase = Sound("CriminalChase", sounds.gameObject);
        sounds.buttonClick = Sound("ButtonClick", sounds.gameObject);
        sounds.coinsound = Sound("Coin", sounds.gameObject);
        sounds.levelCompleteSound = Sound("LevelComplete", sounds.gameObject);
        sounds.levelFailSound = Sound("LevelFail", sounds.gameObject);
        sounds.goGoGo = Sound("GoGoGo", sounds.gameObject);
        sounds.catchCar = Sound("CatchCar", sounds.gameObject);
        sounds.inHurry = Sound("InHurry", sounds.gameObject);
        sounds.keepQuite = Sound("KeepQuite", sounds.gameObject);
        sounds.bikeSound = Sound("Bike", sounds.gameObject);

        var delegates = Make("Delegates");
        delegates.AddComponent<GameDelegates>();
        delegates.AddComponent<LevelDelegates>();
        delegates.AddComponent<SoundDelegate>();
        delegates.AddComponent<VehicleDelegates>();

        var mapCamera = Make("MapCamera");
        mapCamera.AddComponent<Camera>();
        mapCamera.AddComponent<MapCameraController>();
        Make("Light").AddComponent<Light>();
        var manager = Make("GameManager").AddComponent<GameManagerController>();
        manager.miniMap = Make("MiniMap").AddComponent<bl_MiniMap>();
        var rccCamera = Make("RCCCamera").AddComponent<RCC_Camera>();
        var dashboard = Make("Dashboard").AddComponent<RCC_DashboardInputs>();

        var levels = Make("Levels").AddComponent<LevelController>();
        hud.LevelControllerHandler = levels;
        // The fade object is made at the root, active, and passed through Host.Prefab. Its Image
        // and LevelLoadFade are added to the object that call returns, and the Image is what
        // LevelLoadFade's fade colours.
        var fade = Host.Prefab(Make("LevelLoadFade"));
        fade.AddComponent<Image>();
        fade.AddComponent<LevelLoadFade>();
        levels.levelLoadFadeObj = fade;
        levels.TrafficJam = Collider("TrafficJam", null, false, "Traffic", 200, 0);
        levels.TrafficJam2 = Collider("TrafficJam2", null, false, "Traffic", 0, 200);
        for (int n = 1; n <= (challenge ? 5 : 10); n++)
        {
            var level = Make("Level_" + n, levels.gameObject, false);
            var model = level.AddComponent<LevelModel>();
            // Career roles by level number: levels 1 and 6 to 10 have one customer, level 2 has
            // two customers, level 3 is cop (the only level that is not a customer level), level 4
            // is spy and level 5 is criminal. The spy and criminal levels keep isCustomer.
            model.isCustomer = challenge || n != 3;
            model.numOfCustomer = !challenge && n == 2 ? 2 : 1;
            model.isCop = !challenge && n == 3;
            model.isSpy = !challenge && n == 4;
            model.isCriminal = !challenge && n == 5;
            // The text follows the flags in this order, so level 3 gets the cop text and level 2
            // gets the two-customer text.
            model.levelText = model.isCop ? "Catch the suspect: ram their car five times."
                : model.isSpy ? "Pick up the spy and follow the car without losing it until the time is up."
                : model.isCriminal ? "Pick up the criminal and keep away from the police until the time is up."
                : model.numOfCustomer == 2 ? "Pick up two customers, one after the other, and drop them off in time."
                : "Pick up the customer and drop them off before the time runs out.";
            // Spawn and RivalSpawn sit at x = n * 10, with the rival 100 further along z; level 3
            // gives (30, 0, 0) and (30, 0, 100).
            Make("Spawn", level, x: n * 10);
            var pickups = Make("Pickups", level);
            var dropOffs = Make("DropOffs", level);
            Make("RivalSpawn", level, x: n * 10, z: 100);
            // Each customer gets one pickup and drop-off pair, and so does the cop level, whose
            // numOfCustomer is still 1. For customer i, the inactive pickup is at (100, 0, 50i)
            // with a 90-second timer and a 0-based passenger number of i - 1. The inactive
            // drop-off is at (-300, 0, 300i).
            for (int i = 1; i <= model.numOfCustomer; i++)
            {
                var pickup = Collider("Pickup" + i, pickups, false, x: 100, z: i * 50);
                pickup.AddComponent<ParkingManagerController>().parkingFill = parkingFill;
                pickup.AddComponent<PointModel>().numSec = 90;
                var passenger = Make("Passenger", pickup);
                passenger.AddComponent<Animator>();
                passenger.AddComponent<Passenger>().passengerNumber = i - 1;
                var dropOff = Collider("DropOff" + i, dropOffs, false, x: -300, z: i * 300);
                dropOff.AddComponent<ParkingManagerController>().parkingFill = parkingFill;
                var dot = Make("Dot", dropOff);
                dot.AddComponent<SpriteRenderer>();
                dot.AddComponent<DotManager>();
            }
            // The condition is tested on every pass, so only challenge level 1 gets coins: three
            // active ones at x 20, 40 and 60, z 20, each given the HUD.
            for (int i = 1; challenge && n == 1 && i <= 3; i++)
            {
                var coin = Collider("Coin" + i, level, x: i * 20, z: 20);
                coin.AddComponent<MeshRenderer>();
                coin.AddComponent<CoinCollected>().gpui = hud;
            }
        }

        var vehicles = Make("VehicleManager").AddComponent<VehicleManagerController>();
        vehicles.rccCamera = rccCamera;
        vehicles.dashboardInputs = dashboard;
        vehicles.arrow = arrow;
        // Indices 0 to 3 are taxi prefabs. Indices 4 and 5 are inactive plain colliders tagged
        // "OtherCar_Col" at the origin, without the components that Vehicle adds.
        vehicles.vehicles = new[] { Vehicle("Taxi1"), Vehicle("Taxi2"), Vehicle("Taxi3"), Vehicle("Taxi4"),
            Collider("PoliceCar", null, false, "OtherCar_Col"), Collider("SuspectCar", null, false, "OtherCar_Col") };
        vehicles.vehicles_challenge = new[] { Vehicle("Atv") };
        vehicles.Atv_Mat = new Material { name = "Atv_Mat" };
        vehicles.atvTexture = Enumerable.Range(0, 4).Select(i => new Texture { name = "AtvTexture" + i }).ToArray();

        var car = Collider("TrafficCar");
        var path = Make("TrafficPath");
        var move = car.AddComponent<SWS.splineMove>();
        // Twenty waypoints form a loop. Below 10, x = 10i along z 0, from 0 to 90. From 10 on, x =
        // 190 - 10i along z 10, so i = 10 gives 90 and i = 19 gives 0.
        move.waypoints = Enumerable.Range(0, 20).Select(i => Make("Waypoint" + i, path, x: i < 10 ? i * 10 : 190 - i * 10, z: i < 10 ? 0 : 10).transform).ToArray();
        Make("Alert", car, false);
        var traffic = car.AddComponent<TrafficCarController>();
        traffic.tyre_1 = Make("Tyre1", car);
        traffic.tyre_2 = Make("Tyre2", car);
        traffic.tyre_3 = Make("Tyre3", car);
        traffic.tyre_4 = Make("Tyre4", car);
        car.AddComponent<CharacterManagerController>();

        // A single active root collider at z -500 carries FallingFailure.
        Collider("FallZone", z: -500).AddComponent<FallingFailure>();
    }

    /// <summary>A player's vehicle prefab, tagged Bike, with its riders and child triggers.</summary>
    static GameObject Vehicle(string name)
    {
        // Builds an active root collider tagged "Bike" with two inactive riders, of which
        // ActivateRider shows the one at riderVal, and three active trigger colliders, each with
        // its own manager. It returns what Host.Prefab gives for the vehicle.
        var vehicle = Collider(name, null, true, "Bike");
        vehicle.AddComponent<RCC_CarControllerV3>();
        vehicle.AddComponent<RCC_CharacterController>().riders = new[] { Make("Rider0", vehicle, false), Make("Rider1", vehicle, false) };
        Collider("HitTrigger", vehicle).AddComponent<CarCollisionManager>();
        Collider("DangerTrigger", vehicle).AddComponent<CarDangerManager>();
        Collider("SightTrigger", vehicle).AddComponent<CarOutOfSightManager>();
        return Host.Prefab(vehicle);
    }
}
