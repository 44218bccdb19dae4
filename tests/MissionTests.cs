/*
 * Plays missions in the game scene and checks their rules: initial setup, coupling the target car
 * with both tow tips, winning by leaving it in the evacuation zone, the countdown with crash
 * penalties, the direction arrow, pause and scene changes, the tutorial and the gear button.
 * Triggers and collisions are delivered by SendMessage on named objects, using the car's or
 * player's SphereCollider. Time passes through Frames, which runs seconds times 60 steps of 1/60
 * second, rounded and at least one, so Frames(0) is one step and Frames(2.9f) is 174.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MissionTests : GameTest
{
    private static GameObject Player { get { return GameObject.Find("Player"); } }
    private static GameObject Car { get { return GameObject.Find("Car"); } }
    private static Collider CarCollider { get { return Car.GetComponent<SphereCollider>(); } }

    /// <summary>
    /// Both tips must report the car before it can couple, and the one-frame step lets the coupled
    /// state show before callers check it.
    /// </summary>
    private static void CoupleCar()
    {
        TowController tow = Player.GetComponent<TowController>();
        tow.towTipLeft.SendMessage("OnTriggerEnter", CarCollider);
        tow.towTipRight.SendMessage("OnTriggerEnter", CarCollider);
        Frames(0);
    }

    /// <summary>
    /// Sends a hit along x at the given speed with a single contact point; the penalty tests show
    /// that speed 4 costs nothing and speed 6 does.
    /// </summary>
    private static void Crash(float speed)
    {
        Player.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = new Vector3(speed, 0, 0), contacts = new ContactPoint[1] });
    }

    /// <summary>
    /// With 700 saved gold, the tutorial done and Steering 2, mission 3 puts the player at (0, 0,
    /// -20) and shows 700 gold. It uses the accelerometer, skips the tutorial, labels the mission
    /// and shows one ad.
    /// </summary>
    [Fact]
    public void StartingAMissionSetsUpThePlayerMoneyTextAndAd()
    {
        Saved(700);
        PlayerPrefs.SetInt("Steering", 2);

        StartMission(3);

        Assert.Equal(new Vector3(0, 0, -20), Player.transform.position);
        Assert.Equal("700", Find<Text>("MoneyText").text);
        Assert.True(Player.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer);
        Assert.False(Player.GetComponent<RCCCarControllerV2>().steeringWheelControl);
        Assert.Null(GameObject.Find("Tutorial"));
        Assert.Equal("Mission 3\nTow the car to the evacuation zone", Find<Text>("MissionLabel").text);
        Assert.Equal(1, Count("Heyzap: interstitial ad shown"));
    }

    /// <summary>
    /// Coupling makes the car's rigidbody kinematic, turns on its halo, moves the task controller
    /// to (0, 0, 60) and shows the evacuation zone. Setting towOn false undoes the car changes on
    /// the next frame.
    /// </summary>
    [Fact]
    public void BothTipsCoupleTheCarAndTowOffLetsItGo()
    {
        StartMission(1);
        CoupleCar();

        CarEvacuation car = Car.GetComponent<CarEvacuation>();
        Assert.Equal(EvacuationState.Coupled, car.State);
        Assert.True(Car.GetComponent<Rigidbody>().isKinematic);
        Assert.True(car.halo.activeSelf);
        Assert.Equal(new Vector3(0, 0, 60), GameManager.instance.taskController.transform.position);
        Assert.NotNull(GameObject.Find("EvacuationZone"));

        Player.GetComponent<RCCCarControllerV2>().towOn = false;
        Frames(0);

        Assert.Equal(EvacuationState.Decoupled, car.State);
        Assert.False(Car.GetComponent<Rigidbody>().isKinematic);
        Assert.False(car.halo.activeSelf);
    }

    /// <summary>
    /// A single tip leaves the car decoupled even after a full second. After letting go and
    /// switching tow back on, 2.9 s is not enough to recouple. Another 0.2 s (3.1 s in all) couples
    /// again, with no exit messages sent to the tips.
    /// </summary>
    [Fact]
    public void OneTipNeverCouplesAndALetGoCarWaitsThreeSeconds()
    {
        StartMission(1);
        TowController tow = Player.GetComponent<TowController>();
        CarEvacuation car = Car.GetComponent<CarEvacuation>();

        tow.towTipLeft.SendMessage("OnTriggerEnter", CarCollider);
        Frames(1);
        Assert.Equal(EvacuationState.Decoupled, car.State);

        tow.towTipRight.SendMessage("OnTriggerEnter", CarCollider);
        Frames(0);
        RCCCarControllerV2 rcc = Player.GetComponent<RCCCarControllerV2>();
        rcc.towOn = false;
        Frames(0);
        rcc.towOn = true;
        Frames(2.9f);
        Assert.Equal(EvacuationState.Decoupled, car.State);
        Frames(0.2f);
        Assert.Equal(EvacuationState.Coupled, car.State);
    }

    /// <summary>
    /// Win trace: 50 saved gold plus a 200 reward gives 250, and highest level 1 rises to 2, both
    /// written to PlayerPrefs at once. The game freezes at timeScale 0, the GUI goes, rate-us opens
    /// and the win sound is logged. WinMoney reads 200 by 1.1 s. The second ad, after the one at
    /// mission start, arrives between 1.1 and 2.1 s.
    /// </summary>
    [Fact]
    public void ACarLeftInTheZoneWinsTheMission()
    {
        Saved(50, highestLevel: 1);
        StartMission(1);
        CoupleCar();
        Player.GetComponent<RCCCarControllerV2>().towOn = false;
        Frames(0);

        GameObject.Find("EvacuationZone").SendMessage("OnTriggerStay", CarCollider);

        Assert.Equal(250, PlayerData.Gold);
        Assert.Equal(2, PlayerData.highestLevel);
        Assert.Equal(250, PlayerPrefs.GetInt("GoldCurrent"));
        Assert.Equal(2, PlayerPrefs.GetInt("HigestLevel"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Null(GameObject.Find("GameGUI"));
        Assert.True(TalroDor.VSRATE.RateUsManager.RateUsIsVisible());
        Assert.Contains("Sound: win", Log);
        Frames(1.1f);
        Assert.Equal("200", Find<Text>("WinMoney").text);
        Assert.Equal(1, Count("Heyzap: interstitial ad shown"));
        Frames(1);
        Assert.Equal(2, Count("Heyzap: interstitial ad shown"));
    }

    /// <summary>
    /// A car still coupled in the zone is not counted, and the detach message shows instead. Once
    /// the car is let go, repeated stays count it only once. Leaving brings the count back to 0 and
    /// removes the message.
    /// </summary>
    [Fact]
    public void TheZoneCountsEachLetGoCarOnceAndUncountsItOnLeaving()
    {
        StartMission(0);
        TaskController task = GameManager.instance.taskController;
        CoupleCar();
        GameObject zone = GameObject.Find("EvacuationZone");

        zone.SendMessage("OnTriggerStay", CarCollider);
        Assert.Equal(0, task.CurrentCarsEvacuated);
        Assert.True(GameObject.Find("DetachMessage").activeSelf);

        Player.GetComponent<RCCCarControllerV2>().towOn = false;
        Frames(0);
        zone.SendMessage("OnTriggerStay", CarCollider);
        zone.SendMessage("OnTriggerStay", CarCollider);
        Assert.Equal(1, task.CurrentCarsEvacuated);
        // Mission 0 is never completed by a car.
        Assert.Null(GameObject.Find("WinScreen"));

        zone.SendMessage("OnTriggerExit", CarCollider);
        Assert.Equal(0, task.CurrentCarsEvacuated);
        Assert.Null(GameObject.Find("DetachMessage"));
    }

    /// <summary>
    /// Winning missions 2 and 15 does not open rate-us. Highest level moves from 2 to 3 but stays
    /// at 15.
    /// </summary>
    [Fact]
    public void WinsAskForRatingOnlyOnSomeLevelsAndUnlockUpToFifteen()
    {
        foreach (int mission in new[] { 2, 15 })
        {
            Saved(0, highestLevel: mission);
            StartMission(mission);
            GameManager.instance.taskController.IncrementItem(ItemType.CarEvacuated);

            Assert.False(TalroDor.VSRATE.RateUsManager.RateUsIsVisible());
            Assert.Equal(mission == 15 ? 15 : 3, PlayerData.highestLevel);
        }
    }

    /// <summary>
    /// Mission 2 starts at 90 s. A speed-6 crash at 89 s costs 30, leaving 59, and shows a red "-30
    /// sec" popup that hides within a second. With 1 s left, one more second loses: timeScale 0,
    /// the lose screen, the fail sound, and a second ad within 2 s.
    /// </summary>
    [Fact]
    public void TimedMissionCountsDownCrashesCostTimeAndRunningOutLoses()
    {
        StartMission(2);
        Timer timer = Find<Timer>("Timer");
        Assert.Equal("01:30", Find<Text>("TimerText").text);
        Frames(1);
        Assert.Equal("01:29", Find<Text>("TimerText").text);

        Crash(6f);
        Frames(0);
        Assert.Equal(59f, timer.residualTime);
        Text popup = Find<Text>("Popup1");
        Assert.Equal("-30 sec", popup.text);
        Assert.Equal(Color.red, popup.color);
        Frames(1);
        Assert.False(popup.gameObject.activeSelf);

        timer.residualTime = 1;
        Frames(1);
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(GameObject.Find("LoseScreen"));
        Assert.Contains("Sound: fail", Log);
        Frames(2);
        Assert.Equal(2, Count("Heyzap: interstitial ad shown"));
    }

    /// <summary>
    /// A speed-4 crash costs nothing. Of two quick speed-6 crashes only the first costs 30 (90 to
    /// 60). After 5.1 s a crash costs time again, and 20 minus 30 stops at 0 rather than -10.
    /// </summary>
    [Fact]
    public void CrashPenaltyNeedsSpeedComesOncePerFiveSecondsAndStopsAtZero()
    {
        StartMission(2);
        Timer timer = Find<Timer>("Timer");

        Crash(4f);
        Assert.Equal(90f, timer.residualTime);
        Crash(6f);
        Crash(6f);
        Assert.Equal(60f, timer.residualTime);
        Frames(5.1f);
        timer.residualTime = 20;
        Crash(6f);
        Assert.Equal(0f, timer.residualTime);
    }

    /// <summary>
    /// The win freezes time, so timeScale is set back to 1 to let the timer run out. When it does,
    /// the timer removes itself and no lose screen appears.
    /// </summary>
    [Fact]
    public void RunningOutOfTimeAfterAWinOnlyHidesTheTimer()
    {
        StartMission(4);
        GameManager.instance.taskController.IncrementItem(ItemType.CarEvacuated);
        Find<Timer>("Timer").residualTime = 1;
        Time.timeScale = 1;
        Frames(1);

        Assert.Null(GameObject.Find("Timer"));
        Assert.Null(GameObject.Find("LoseScreen"));
    }

    /// <summary>
    /// The arrow is tilted 60 degrees on x, and its y angle is atan2(dx, dz) in degrees toward the
    /// task controller's position. Entering the target zone hides it, and leaving shows it again.
    /// </summary>
    [Fact]
    public void ArrowPointsAtTheZoneUntilThePlayerEntersIt()
    {
        StartMission(1);
        Transform arrow = GameObject.Find("Arrow").transform;
        Vector3 toZone = GameManager.instance.taskController.transform.position - arrow.position;

        Assert.Equal(60f, arrow.eulerAngles.x, 2);
        Assert.Equal(Math.Atan2(toZone.x, toZone.z) * 180 / Math.PI, arrow.eulerAngles.y, 2);

        GameObject zone = GameObject.Find("TargetZone");
        zone.SendMessage("OnTriggerEnter", Player.GetComponent<SphereCollider>());
        Assert.Null(GameObject.Find("Arrow"));
        zone.SendMessage("OnTriggerExit", Player.GetComponent<SphereCollider>());
        Assert.NotNull(GameObject.Find("Arrow"));
    }

    /// <summary>
    /// On mission 0 the target zone's collider is off, correct_zone is already true and no arrow
    /// exists.
    /// </summary>
    [Fact]
    public void AZeroRadiusMeansNoZone()
    {
        StartMission(0);

        Assert.False(Find<SphereCollider>("TargetZone").enabled);
        Assert.True(GameManager.instance.taskController.correct_zone);
        Assert.Null(GameObject.Find("Arrow"));
    }

    /// <summary>
    /// The wrapped loader records each scene name and still loads the scene. From a paused mission
    /// 1: Restart reloads game at mission 1, Menu loads menu keeping 1, NextLevel loads game at 2,
    /// and LoadLast loads game at 15. Each leaves timeScale at 1.
    /// </summary>
    [Fact]
    public void PauseAndPlaySetTimeAndSceneChangesLoadWithTimeRunning()
    {
        string loaded = null;
        SceneManager.sceneLoader = name => { loaded = name; Scenes.Load(name); };
        StartMission(1);

        Tap("PauseButton");
        Assert.Equal(0f, Time.timeScale);
        Tap("PlayButton");
        Assert.Equal(1f, Time.timeScale);

        Action[] changes = { () => GameManager.instance.Restart(), () => GameManager.instance.Menu(), () => GameManager.instance.NextLevel(), () => GameManager.instance.LoadLast() };
        string[] scenes = { "game", "menu", "game", "game" };
        int[] missions = { 1, 1, 2, 15 };
        for (int i = 0; i < changes.Length; i++)
        {
            StartMission(1);
            GameManager.instance.Pause();
            changes[i]();
            Assert.Equal(scenes[i], loaded);
            Assert.Equal(missions[i], PlayerData.missionLevel);
            Assert.Equal(1f, Time.timeScale);
        }
    }

    /// <summary>
    /// With no saved progress the Tutorial key is 0, so mission 1 shows the tutorial and no mission
    /// text. The OK tap plus TutorialCompleted fire the event once in total, save Tutorial 1,
    /// remove the tutorial and show the mission label.
    /// </summary>
    [Fact]
    public void FinishingTheTutorialSavesAndShowsTheWaitingMissionText()
    {
        int fired = 0;
        StartMission(1);
        PlayerData.TutorialComplitedEvent += () => fired++;
        Assert.NotNull(GameObject.Find("Tutorial"));
        Assert.Null(GameObject.Find("MissionText"));

        Tap("TutorialOk");
        GameManager.instance.TutorialCompleted();

        Assert.Equal(1, fired);
        Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
        Assert.Null(GameObject.Find("Tutorial"));
        Assert.Equal("Mission 1\nTow the car to the evacuation zone", Find<Text>("MissionLabel").text);
    }

    /// <summary>
    /// TutorialCompleted still saves the Tutorial key when textManager is null.
    /// </summary>
    [Fact]
    public void TheTutorialIsSavedInASceneWithoutMissionText()
    {
        StartMission(1);
        GameManager.instance.taskController.textManager = null;
        GameManager.instance.TutorialCompleted();
        Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
    }

    /// <summary>
    /// Each gear tap swaps between reverse and automatic, and the two flags are never set together.
    /// </summary>
    [Fact]
    public void GearButtonSwitchesBetweenDriveAndReverse()
    {
        StartMission(1);
        RCCCarControllerV2 rcc = Player.GetComponent<RCCCarControllerV2>();

        Tap("GearButton");
        Assert.True(rcc.reverseGear);
        Assert.False(rcc.automaticGear);
        Tap("GearButton");
        Assert.True(rcc.automaticGear);
        Assert.False(rcc.reverseGear);
    }

    /// <summary>
    /// Mission 1 shows its props and not the barrier. The camera uses the very same array as
    /// CullDistances.distances. ShowText with an empty string restores the mission label, and other
    /// text replaces it. The menu places the showroom car at the origin.
    /// </summary>
    [Fact]
    public void LevelObjectsCameraAndTextsFollowTheScene()
    {
        Saved(0);
        StartMission(1);

        Assert.NotNull(GameObject.Find("LevelProps1"));
        Assert.Null(GameObject.Find("Barrier"));
        Assert.Same(Find<CullDistances>("Main Camera").distances, Find<Camera>("Main Camera").layerCullDistances);
        TextManager texts = Find<TextManager>("TextManager");
        texts.ShowText("");
        Assert.Equal("Mission 1\nTow the car to the evacuation zone", Find<Text>("MissionLabel").text);
        texts.ShowText("Watch out");
        Assert.Equal("Watch out", Find<Text>("MissionLabel").text);

        LoadMenu();
        Assert.Equal(Vector3.zero, GameObject.Find("ShowroomCar").transform.position);
    }
}
