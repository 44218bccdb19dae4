// The example's scenes: builds "menu" and "game" in code as Unity would load them from the editor,
// objects made inactive, the inspector's values set, then activated. Art and sounds are blank
// placeholders.
using System;
using System.Collections.Generic;
using System.Reflection;
using TalroDor.VSRATE;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
using VelneTix.Utilites;

/// <summary>
/// Builds scenes through Make, which records every object in made and creates it switched off, so
/// components and references can all be wired before anything runs. Load then switches the recorded
/// objects on, children first. Private inspector fields are filled by reflection through Set.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Length of every per-mission array in TaskController and SetObjActiveOnLevel, so one index is
    /// one mission, 0 to 15.
    /// </summary>
    private const int Missions = 16;

    /// <summary>
    /// Every object Make created for the scene now being built, in creation order; Load clears it
    /// first so objects of an earlier load are not switched on again.
    /// </summary>
    private static readonly List<GameObject> made = new List<GameObject>();
    /// <summary>
    /// Objects made with active false; both activation passes in Load skip them, so they stay off
    /// until game code turns them on.
    /// </summary>
    private static readonly List<GameObject> startInactive = new List<GameObject>();

    /// <summary>
    /// The scene loader for SceneManager.LoadScene.
    /// </summary>
    public static void Load(string name)
    {
        made.Clear();
        startInactive.Clear();
        // Common runs first for both scenes; only the menu takes the returned PlayerData, for its
        // steering buttons.
        PlayerData playerData = Common();
        // Any name other than game builds the menu, so an unknown scene name loads the menu
        // instead of failing.
        if (name == "game") Game(); else Menu(playerData);
        // Children first, while their roots are still off, so that every object of the scene is
        // active before the first Awake runs.
        foreach (GameObject go in made)
            if (go.transform.parent != null && !startInactive.Contains(go)) go.SetActive(true);
        // Roots last: a child switched on in the first pass only becomes active in the hierarchy
        // now. A child of a startInactive parent, such as WinMoney under WinScreen, is switched on
        // itself but stays hidden until its parent is turned on.
        foreach (GameObject go in made)
            if (go.transform.parent == null && !startInactive.Contains(go)) go.SetActive(true);
    }

    /// <summary>
    /// What the menu leaves behind for the game: the event system, progress, ads and sound.
    /// </summary>
    private static PlayerData Common()
    {
        Add<EventSystem>(Make("EventSystem"));
        PlayerData playerData = Add<PlayerData>(Make("PlayerData"));

        // Both ad components sit on one object with the ad canvas as its child; the canvas's close
        // button gets no listener, since MakeButton skips a null action.
        GameObject ads = Make("Ads");
        Add<MIBEVO_Init>(ads);
        Add<MIBEVO_Show>(ads);
        GameObject adCanvas = Make("AdCanvas", ads.transform);
        MakeText("FakeMessageText", adCanvas.transform, "");
        MakeButton("CloseButton", adCanvas.transform, null);

        AudioManager audio = Add<AudioManager>(Make("AudioManager"));
        // The source is on the manager's own object, and PlaySound plays every clip through it.
        audio.audioSource = Add<AudioSource>(audio.gameObject);
        // AudioManager.PlaySound finds clips by name, so these names must match the names the game
        // asks for; an unmatched name plays nothing.
        audio.clips.Add(new AudioClip { name = "win" });
        audio.clips.Add(new AudioClip { name = "fail" });

        GameObject camera = Make("Main Camera");
        Add<Camera>(camera);
        // 32 entries, the same length as Camera.layerCullDistances, one per camera layer.
        Add<CullDistances>(camera).distances = new float[32];
        return playerData;
    }

    private static void Game()
    {
        Transform waypoints = Make("Waypoints").transform;
        GameObject[] nodes = new GameObject[4];
        // Corners of an 8 by 8 square from (30,0,0) to (38,0,8), one node each; MakeNode gives
        // every node four empty link slots.
        Vector3[] corners = { new Vector3(30, 0, 0), new Vector3(38, 0, 0), new Vector3(38, 0, 8), new Vector3(30, 0, 8) };
        for (int i = 0; i < nodes.Length; i++) nodes[i] = MakeNode("Node" + i, waypoints, corners[i]).gameObject;
        // The spawn point's only link is its first slot, to Node0; CarAI skips empty slots when it
        // picks where to go next.
        Waypoint spawnPoint = MakeNode("SpawnPoint", waypoints, new Vector3(0, 0, 140));
        spawnPoint.manual = true;
        spawnPoint.possibleNodes[0] = nodes[0];

        GameObject player = Make("Player", null, true, "Player");
        // This radius-2 collider is the only SphereCollider on the player's own object, so the
        // GetComponent that fills towCollider below returns it.
        Add<SphereCollider>(player).radius = 2f;
        RCCCarControllerV2 rcc = Add<RCCCarControllerV2>(player);
        rcc.anim = Add<Animator>(player);
        rcc.engineTorque = 400f;
        rcc.brake = 2000f;
        rcc.towOn = true;
        TowController tow = Add<TowController>(player);
        // The two tips sit 4 units ahead of the player's origin, one unit to its left and one to
        // its right.
        tow.towTipLeft = MakeTowTip("TowTipLeft", player.transform, -1f);
        tow.towTipRight = MakeTowTip("TowTipRight", player.transform, 1f);
        // The radius-150 traffic range is on a child object, so GetComponent on the player does
        // not find it; TrafficManager gets it as trafficCollider.
        SphereCollider trafficRange = Add<SphereCollider>(Make("TrafficRange", player.transform));
        trafficRange.radius = 150f;

        GameObject car = Make("Car", null, true, "CarToEvacuate");
        car.transform.position = new Vector3(10, 0, 10);
        Add<Rigidbody>(car);
        Add<SphereCollider>(car).radius = 2f;
        Add<CarEvacuation>(car).halo = Make("Halo", car.transform, false);

        // Program finds this canvas by the name GUI and prints every Text under it, so the name
        // must stay GUI in both scenes.
        Transform gui = Add<Canvas>(Make("GUI")).transform;
        GameObject gameGUI = Make("GameGUI", gui);
        Text moneyText = MakeText("MoneyText", gameGUI.transform, "");
        // The arrow rides on the player, 3 units above it.
        Transform arrow = Make("Arrow", player.transform).transform;
        arrow.localPosition = new Vector3(0, 3, 0);
        GameObject dashboardTow = Make("DashboardTow", gameGUI.transform);
        Add<RCCUIDashboardButton>(dashboardTow);
        TowGear gear = Add<TowGear>(Make("GearBox", gameGUI.transform));
        gear.gearBoxScrollbar = Add<Scrollbar>(Make("GearScrollbar", gear.transform));
        gear.gearBoxButton = MakeButton("GearButton", gear.transform, null);
        GameObject detachMessage = Make("DetachMessage", gameGUI.transform, false);
        MakeText("DetachText", detachMessage.transform, "Detach the car");

        // MissionText starts off; TextManager's private textObject field points at it.
        GameObject missionText = Make("MissionText", gui, false);
        MakeText("MissionLabel", missionText.transform, "");
        TextManager textManager = Add<TextManager>(Make("TextManager"));
        Set(textManager, "textObject", missionText);

        Timer timer = Add<Timer>(Make("Timer"));
        timer.timerText = MakeText("TimerText", gameGUI.transform, "");
        timer.timerObj = Make("TimerIcon", gameGUI.transform);
        // Two level entries with one time each, so both arrays keep the same length.
        timer.levels = new[] { 2, 4 };
        timer.time = new[] { 90f, 120f };
        // These names must match TowController's private fields exactly, or Set throws.
        Set(tow, "timer", timer);
        Set(tow, "towObject", dashboardTow);
        Set(tow, "towCollider", player.GetComponent<SphereCollider>());

        // Lose and win screens start off, and the buttons placed on them below stay hidden with
        // them.
        GameObject loseScreen = Make("LoseScreen", gui, false);
        GameObject winObject = Make("WinScreen", gui, false);
        WinScreen winScreen = Add<WinScreen>(winObject);
        winScreen.money = MakeText("WinMoney", winObject.transform, "");
        winScreen.anim = Add<Animator>(winObject);
        GameObject tutorial = Make("Tutorial", gui, false);
        MakeText("TutorialText", tutorial.transform, "Drive up to a car and couple it to the tow bar");
        MakeRateUs(gui);

        // The zone starts off, 60 units along z from the origin with a 10-unit radius, and keeps
        // the detach message it is handed.
        GameObject evacuationZone = Make("EvacuationZone", null, false);
        evacuationZone.transform.position = new Vector3(0, 0, 60);
        Add<SphereCollider>(evacuationZone).radius = 10f;
        Add<EvacuationZone>(evacuationZone).detachMessage = detachMessage;
        // SetNewTarget's private newTarget field gets the zone's transform, which exists even
        // while the zone is off.
        Set(Add<SetNewTarget>(Make("SetNewTarget")), "newTarget", evacuationZone.transform);

        TaskController task = Add<TaskController>(Make("TargetZone"));
        task.win_screen = winScreen;
        task.lose_screen = loseScreen;
        task.textManager = textManager;
        task.gameGUI = gameGUI;
        task.arrow = arrow;
        task.positions = new Transform[Missions];
        task.radiuses = new float[Missions];
        task.rewards = new int[Missions];
        task.special_names = new string[Missions];
        task.descriptions = new string[Missions];
        task.startPosition = new Transform[Missions];
        // One shared start point, 20 units behind the origin, serves every mission.
        Transform start = Make("Start").transform;
        start.position = new Vector3(0, 0, -20);
        for (int i = 0; i < Missions; i++)
        {
            task.positions[i] = car.transform;
            // Mission 0 is a free drive with no target zone.
            task.radiuses[i] = i == 0 ? 0f : 8f;
            // Rewards grow by 100 per mission: mission 0 pays 100, mission 15 pays 1600.
            task.rewards[i] = 100 * (i + 1);
            // The doubled backslash puts a backslash and an n into the string, not a line break.
            task.descriptions[i] = "Mission " + i + "\\nTow the car to the evacuation zone";
            task.startPosition[i] = start;
        }

        SetObjActiveOnLevel levelObjects = Add<SetObjActiveOnLevel>(Make("LevelObjects"));
        levelObjects.setActiveObj = new GameObject[Missions];
        levelObjects.setInactiveObj = new SetObjActiveOnLevel.InactiveObjects[Missions];
        GameObject barrier = Make("Barrier", levelObjects.transform);
        // Index 0 stays null in both arrays; from mission 1 each mission has its own level props,
        // made off, and every inactive list holds the same Barrier object.
        for (int i = 1; i < Missions; i++)
        {
            levelObjects.setActiveObj[i] = Make("LevelProps" + i, levelObjects.transform, false);
            levelObjects.setInactiveObj[i] = new SetObjActiveOnLevel.InactiveObjects { objects = new[] { barrier } };
        }

        GameObject bots = Make("Bots");
        Add<BotController>(bots);
        // 100 replaces the field's default of 150; DistanceOptimizer switches each tracked car off
        // when it is farther than this from the player.
        Add<CarOptimizer>(bots).distance = 100f;
        GameObject bot = Make("Bot", bots.transform);
        // The bot starts 8 units short of Node0 and heads for it, but its speed stays 0 until
        // BotController.Init calls UpdateSpeeds(true), giving citySpeed 10, which covers those 8
        // units in 0.8 seconds.
        bot.transform.position = new Vector3(30, 0, -8);
        Add<CarAI>(bot).curNode = nodes[0];
        Add<MeshRenderer>(bot);

        TrafficManager traffic = Add<TrafficManager>(Make("Traffic"));
        traffic.trafficCollider = trafficRange;
        traffic.carPool = new GameObject[2];
        // Two pooled traffic cars, made off, each with a CarAI and no start node, so each stands
        // still until it is given one.
        for (int i = 0; i < traffic.carPool.Length; i++)
        {
            traffic.carPool[i] = Make("TrafficCar" + i, traffic.transform, false);
            Add<CarAI>(traffic.carPool[i]);
            Add<MeshRenderer>(traffic.carPool[i]);
        }

        GameObject pool = Make("Pool");
        GameObject popups = Make("Popup", pool.transform);
        // Two popups, made off; each writes to the Text on its own object and, after its lifetime,
        // hands itself back through MonoPull.Instance.
        for (int i = 0; i < 2; i++)
        {
            GameObject popup = Make("Popup" + i, popups.transform, false);
            Add<InGamePopup>(popup).text = Add<Text>(popup);
        }

        // GameManager is wired last, once every object it refers to exists.
        GameManager gm = Add<GameManager>(Make("GameManager"));
        gm.botController = bots.GetComponent<BotController>();
        gm.pull = Add<MonoPull>(pool);
        gm.winMenu = winScreen;
        gm.taskController = task;
        gm.moneyText = moneyText;
        gm.lose_screen = loseScreen;
        gm.tutorialObject = tutorial;
        gm.player = player.transform;

        MakeButton("PauseButton", gameGUI.transform, gm.Pause);
        MakeButton("PlayButton", gameGUI.transform, gm.Play);
        MakeButton("RestartButton", loseScreen.transform, gm.Restart);
        MakeButton("MenuButton", loseScreen.transform, gm.Menu);
        MakeButton("NextButton", winObject.transform, gm.NextLevel);
        // The tutorial button both reports completion and hides the tutorial itself.
        MakeButton("TutorialOk", tutorial.transform, () => { gm.TutorialCompleted(); tutorial.SetActive(false); });
    }

    private static void Menu(PlayerData playerData)
    {
        // Named GUI for Program's screen printout, as in the game scene.
        Transform gui = Add<Canvas>(Make("GUI")).transform;

        GameObject steering = Make("SteeringPanel", gui, false);
        // Steering types 1, 2 and 3 follow the button order: wheel, accelerometer, buttons.
        MakeButton("WheelButton", steering.transform, () => playerData.SetSteeringType(1));
        MakeButton("AccelerometerButton", steering.transform, () => playerData.SetSteeringType(2));
        MakeButton("ButtonsButton", steering.transform, () => playerData.SetSteeringType(3));
        GameObject gameMode = Make("GameModePanel", gui, false);
        MakeText("GameModeText", gameMode.transform, "Missions");
        GameObject play = Make("PlayButton", gui);
        Add<Button>(play);
        // ChooseNextMenu on the play button is given both panels, which start off.
        ChooseNextMenu next = Add<ChooseNextMenu>(play);
        next.chooseSteering = steering;
        next.chooseGameMode = gameMode;

        UpgradeController upgrades = Add<UpgradeController>(Make("Upgrades", gui));
        Transform u = upgrades.transform;
        upgrades.moneyText = MakeText("UpgradeMoney", u, "");
        upgrades.engineText = MakeText("EnginePrice", u, "");
        upgrades.breaksText = MakeText("BrakesPrice", u, "");
        upgrades.towText = MakeText("TowPrice", u, "");
        upgrades.engineLevelText = MakeText("EngineLevel", u, "");
        upgrades.breaksLevelText = MakeText("BrakesLevel", u, "");
        upgrades.towLevelText = MakeText("TowLevel", u, "");
        upgrades.engineButton = MakeButton("EngineButton", u, upgrades.UpgradeEngine);
        upgrades.breaksButton = MakeButton("BrakesButton", u, upgrades.UpgradeBreaks);
        upgrades.towButton = MakeButton("TowButton", u, upgrades.UpgradeTow);

        GMSocialButtons social = Add<GMSocialButtons>(Make("SocialButtons", gui));
        social.title = "Tow Truck";
        social.facebookButton = MakeButton("FacebookButton", social.transform, null);
        social.vkButton = MakeButton("VkButton", social.transform, null);
        social.privacyButton = MakeButton("PrivacyButton", social.transform, null);

        MakeRateUs(gui);

        Canvas bannerCanvas = Add<Canvas>(Make("BannerCanvas"));
        // The canvas starts disabled; after the run Program reports the banner as shown or hidden
        // from this flag.
        bannerCanvas.enabled = false;
        CrossPromoBanner banner = Add<CrossPromoBanner>(Make("Banner", bannerCanvas.transform));
        // The server address is a setting; without it the banner stays hidden.
        banner.bannerServerURL = Environment.GetEnvironmentVariable("TOWTRUCK_BANNER_URL");
        // The banner shows on start only when the address is set and not empty.
        banner.showOnStart = !string.IsNullOrEmpty(banner.bannerServerURL);
        banner.removeThisApp = true;
        banner.uiBannerImg = Add<Image>(banner.gameObject);
        Add<Button>(banner.gameObject).onClick.AddListener(banner.BtnBanner);

        GameObject showroomCar = Make("ShowroomCar");
        showroomCar.transform.position = new Vector3(5, 0, 5);
        Add<AlignCar>(showroomCar);
    }

    /// <summary>
    /// The rate-us window with its five stars and buttons, and the button that shows or hides it.
    /// </summary>
    private static void MakeRateUs(Transform gui)
    {
        RateUsManager rateUs = Add<RateUsManager>(Make("RateUs", gui));
        // Built from Application.bundleIdentifier, which Program sets before loading a scene; were
        // it unset, the address would end right after id=.
        rateUs.rateUsURL = "market://details?id=" + Application.bundleIdentifier;
        rateUs.supportEmail = "support@studio-one.example";
        // The window starts off; RateUsManager's static calls show and hide it by setting it
        // active.
        rateUs.rateUsWindow = Make("RateUsWindow", rateUs.transform, false);
        Transform window = rateUs.rateUsWindow.transform;

        StarsManager stars = Add<StarsManager>(Make("Stars", window));
        stars.stars = new GameObject[5];
        for (int i = 0; i < stars.stars.Length; i++)
        {
            // A copy for each pass: without it the lambda would capture the single loop variable
            // and every star would call OnClicked(5); with it, Star0 to Star4 call OnClicked(0) to
            // OnClicked(4).
            int star = i;
            stars.stars[i] = MakeButton("Star" + i, stars.transform, () => stars.OnClicked(star)).gameObject;
            Add<Image>(stars.stars[i]);
        }
        // Each window button forwards to a hook component on its own object inside the window.
        MakeButton("RateButton", window, Add<ButtonRateUs>(Make("RateHook", window)).OnClikedRateUs);
        MakeButton("EmailButton", window, Add<ButtonSendEmail>(Make("EmailHook", window)).OnClikedSendEmail);
        MakeButton("RateCloseButton", window, Add<ButtonClose>(Make("CloseHook", window)).OnClickedClose);
        Add<Image>(Add<GraphicIgnoreRaycast>(Make("Shade", window)).gameObject);

        // The toggle is a sibling of the window, not inside it, so it stays active while the
        // window is off.
        ButtonShowRatingWindows toggle = Add<ButtonShowRatingWindows>(Make("RateToggle", rateUs.transform));
        toggle.text = MakeText("RateToggleText", toggle.transform, "");
        Add<Button>(toggle.gameObject).onClick.AddListener(toggle.OnClicked);
    }

    /// <summary>
    /// A waypoint tagged Node at a world position, with a radius-1 collider, a renderer, a
    /// Rigidbody and four empty link slots for the caller to fill.
    /// </summary>
    private static Waypoint MakeNode(string name, Transform parent, Vector3 position)
    {
        GameObject go = Make(name, parent, true, "Node");
        go.transform.position = position;
        Add<SphereCollider>(go).radius = 1f;
        Add<MeshRenderer>(go);
        Add<Rigidbody>(go);
        Waypoint node = Add<Waypoint>(go);
        node.possibleNodes = new GameObject[4];
        return node;
    }

    /// <summary>
    /// side is -1 for the left tip and 1 for the right; the tip sits 4 units forward in the
    /// player's local space.
    /// </summary>
    private static Tow MakeTowTip(string name, Transform player, float side)
    {
        GameObject tip = Make(name, player);
        tip.transform.localPosition = new Vector3(side, 0, 4);
        Add<SphereCollider>(tip).radius = 0.5f;
        return Add<Tow>(tip);
    }

    /// <summary>
    /// An object of the scene, off until the scene is activated; active false keeps it off.
    /// </summary>
    private static GameObject Make(string name, Transform parent = null, bool active = true, string tag = "Untagged")
    {
        var go = new GameObject(name);
        // The object is off from the start even when active is true, so nothing runs before Load's
        // activation passes; active false only adds it to startInactive.
        go.SetActive(false);
        go.tag = tag;
        // Without a parent the object stays a root and is switched on in Load's second pass.
        if (parent != null) go.transform.SetParent(parent);
        made.Add(go);
        if (!active) startInactive.Add(go);
        return go;
    }

    private static T Add<T>(GameObject go) where T : Component
    {
        return go.AddComponent<T>();
    }

    private static Text MakeText(string name, Transform parent, string text)
    {
        Text label = Add<Text>(Make(name, parent));
        label.text = text;
        return label;
    }

    /// <summary>
    /// A button whose inspector-set click calls onClick.
    /// </summary>
    private static Button MakeButton(string name, Transform parent, UnityAction onClick)
    {
        Button button = Add<Button>(Make(name, parent));
        // A null action leaves the button with no listener.
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// Sets a private [SerializeField] field, as the inspector does.
    /// </summary>
    private static void Set(object target, string field, object value)
    {
        // Only non-public instance fields of the target's type are found, not private fields of
        // its base classes; a wrong name makes GetField return null, and SetValue then throws
        // NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
