/*
 * Keeps the player's progress in static fields so any script can read it without a reference. A
 * single instance survives scene loads; it loads these fields from PlayerPrefs on its first Awake
 * and writes them back in SaveData. Gold changes go through a property that raises GoldChanged,
 * and TutorialCompleted raises TutorialComplitedEvent only once. Three tables map upgrade levels
 * to amounts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerData : MonoBehaviour
{
    public static PlayerData instance;

    public static int playerLevel;

    /// <summary>
    /// SaveData does not write missionLevel and LoadData does not read it, so it starts at 0 on
    /// each launch and lives only in memory.
    /// </summary>
    public static int missionLevel;
    public static int highestLevel;
    public static int breaksLevel;
    public static int engineLevel;
    public static int towLevel;
    public static int steeringType;
    public static int tutorialCompleted;
    public static int menuSteeringChoose;

    /// <summary>
    /// These are static delegates, so their subscribers stay attached across scene loads until they
    /// are removed.
    /// </summary>
    public static Action GoldChanged;
    public static Action TutorialComplitedEvent;

    private static int gold;
    public static int Gold
    {
        get { return gold; }
        // Every set, including += from TaskController.AddGold, raises GoldChanged. LoadData writes
        // the backing field directly, so loading raises nothing.
        set
        {
            gold = value;
            if (GoldChanged != null)
                GoldChanged();
        }
    }

    /// <summary>
    /// Each table maps levels 1 to 11 to an amount that rises by 1000 per level up to 10000, and
    /// level 11 repeats 10000. All three tables hold the same numbers.
    /// </summary>
    public static Dictionary<int, int> EngineUpgrade = new Dictionary<int, int>()
    {
        {1, 1000},
        {2, 2000},
        {3, 3000},
        {4, 4000},
        {5, 5000},
        {6, 6000},
        {7, 7000},
        {8, 8000},
        {9, 9000},
        {10, 10000},
        {11, 10000 }
    };
    public static Dictionary<int, int> BreaksUpgrade = new Dictionary<int, int>()
    {
        {1, 1000},
        {2, 2000},
        {3, 3000},
        {4, 4000},
        {5, 5000},
        {6, 6000},
        {7, 7000},
        {8, 8000},
        {9, 9000},
        {10, 10000},
        {11, 10000 }
    };
    public static Dictionary<int, int> TowUpgrade = new Dictionary<int, int>()
    {
        {1, 1000},
        {2, 2000},
        {3, 3000},
        {4, 4000},
        {5, 5000},
        {6, 6000},
        {7, 7000},
        {8, 8000},
        {9, 9000},
        {10, 10000},
        {11, 10000 }
    };

    private void Awake()
    {
        // The first PlayerData persists and loads the save. Any later copy, such as one from
        // reloading a scene that contains it, destroys itself so the statics keep one owner.
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
            LoadData();
        }
        else if (instance != this)
            Destroy(gameObject);

    }

    public void LoadData()
    {
        // GoldCurrent marks that a save exists. Without it every field comes from LoadDefault.
        // With it, a missing key reads as 0 through GetInt.
        if (!PlayerPrefs.HasKey("GoldCurrent"))
        {
            LoadDefault();
            return;
        }
        gold = PlayerPrefs.GetInt("GoldCurrent");
        playerLevel = PlayerPrefs.GetInt("PlayerLevel");
        highestLevel = PlayerPrefs.GetInt("HigestLevel");
        breaksLevel = PlayerPrefs.GetInt("Breaks");
        engineLevel = PlayerPrefs.GetInt("Engine");
        towLevel = PlayerPrefs.GetInt("Tow");

        steeringType = PlayerPrefs.GetInt("Steering");

        tutorialCompleted = PlayerPrefs.GetInt("Tutorial");
        menuSteeringChoose = PlayerPrefs.GetInt("MenuSteeringChoose");
    }

    private void LoadDefault()
    {
        // steeringType and missionLevel are not set here, so they keep their current values, which
        // are 0 on a fresh launch.
        gold = 999999999;
        playerLevel = 1;
        highestLevel = 15;
        breaksLevel = 1;
        engineLevel = 1;
        towLevel = 1;
        tutorialCompleted = 0;
        menuSteeringChoose = 1;
    }

    public void TutorialCompleted()
    {
        // The guard makes the event fire only on the first completion.
        // GameManager.TutorialCompleted saves right after calling this.
        if (tutorialCompleted == 0)
        {
            tutorialCompleted = 1;
            if (TutorialComplitedEvent != null)
                TutorialComplitedEvent();
        }
    }

    public void SaveData()
    {
        PlayerPrefs.SetInt("GoldCurrent", gold);
        PlayerPrefs.SetInt("PlayerLevel", playerLevel);
        PlayerPrefs.SetInt("HigestLevel", highestLevel);
        PlayerPrefs.SetInt("Breaks", breaksLevel);
        PlayerPrefs.SetInt("Engine", engineLevel);
        PlayerPrefs.SetInt("Tow", towLevel);
        PlayerPrefs.SetInt("Steering", steeringType);
        PlayerPrefs.SetInt("Tutorial", tutorialCompleted);
        PlayerPrefs.SetInt("MenuSteeringChoose", menuSteeringChoose);
        // PlayerPrefs.Save writes to storage now rather than waiting for the application to quit.
        PlayerPrefs.Save();
    }

    public void SetSteeringType(int type)
    {
        steeringType = type;
        instance.SaveData();
    }

    /// <summary>
    /// DeleteAll removes every PlayerPrefs key, not just the ones above. The statics in memory keep
    /// their values until the next LoadData, which then falls back to the defaults.
    /// </summary>
    [ContextMenu("Clear")]
    public void ClearData()
    {
        PlayerPrefs.DeleteAll();
    }
}
