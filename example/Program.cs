// The start: does the engine's part for the game. It loads the scene named by the first argument
// ("menu" or "game", default "menu"), steps frames of 1/60 s for the seconds in the second
// (default 5), and prints what the screen's texts show at the end.
using System;
using System.Globalization;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        Application.bundleIdentifier = "com.gamemaveric.towtruck";
        SceneManager.sceneLoader = Scenes.Load;
        string scene = args.Length > 0 ? args[0] : "menu";
        Console.WriteLine("Loading scene " + scene + ", mission " + PlayerData.missionLevel);
        SceneManager.LoadScene(scene);

        float seconds = args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : 5f;
        for (int frame = 0; frame < seconds * 60; frame++)
        {
            Engine.Step(1f / 60f);
            // Frames run in real time, so downloads have time to arrive.
            Thread.Sleep(16);
        }

        foreach (Text text in GameObject.Find("GUI").GetComponentsInChildren<Text>())
            Console.WriteLine("Screen: " + text.name + ": " + text.text.Replace("\n", " / "));
        GameObject banner = GameObject.Find("BannerCanvas");
        if (banner != null) Console.WriteLine("Screen: banner " + (banner.GetComponent<Canvas>().enabled ? "shown" : "hidden"));
    }
}
