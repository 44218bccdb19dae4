using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The game keeps static state (PlayerData, Time, PlayerPrefs), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Acts as the engine's host: loads the example's scenes, steps frames, taps buttons and reads the
/// console log.
/// </summary>
public abstract class GameTest : IDisposable
{
    private readonly TextWriter console = Console.Out;
    private readonly StringWriter log = new StringWriter();

    protected GameTest()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        PlayerData.GoldChanged = null;
        PlayerData.TutorialComplitedEvent = null;
        PlayerData.missionLevel = 0;
        Debug.isDebugBuild = false;
        Application.bundleIdentifier = "com.gamemaveric.towtruck";
        SceneManager.sceneLoader = Scenes.Load;
        Console.SetOut(log);
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    protected string Log { get { return log.ToString(); } }

    protected int Count(string line)
    {
        return Log.Split(line).Length - 1;
    }

    protected static void Frames(float seconds)
    {
        for (int i = 0; i < Math.Max(1, Math.Round(seconds * 60)); i++) Engine.Step(1f / 60f);
    }

    protected static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    /// <summary>
    /// A tap on a shown button; a button that is off ignores it.
    /// </summary>
    protected static void Tap(string button)
    {
        Button b = Find<Button>(button);
        if (b.interactable) b.onClick.Invoke();
    }

    /// <summary>
    /// Progress saved by an earlier run.
    /// </summary>
    protected static void Saved(int gold, int highestLevel = 15, int tutorial = 1, int upgradeLevel = 1)
    {
        PlayerPrefs.SetInt("GoldCurrent", gold);
        PlayerPrefs.SetInt("HigestLevel", highestLevel);
        PlayerPrefs.SetInt("Tutorial", tutorial);
        PlayerPrefs.SetInt("Engine", upgradeLevel);
        PlayerPrefs.SetInt("Breaks", upgradeLevel);
        PlayerPrefs.SetInt("Tow", upgradeLevel);
    }

    /// <summary>
    /// Loads the game scene on the mission and runs its first frame.
    /// </summary>
    protected static void StartMission(int mission)
    {
        PlayerData.missionLevel = mission;
        SceneManager.LoadScene("game");
        Frames(0);
    }

    protected static void LoadMenu()
    {
        SceneManager.LoadScene("menu");
        Frames(0);
    }
}
