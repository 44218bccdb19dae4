/*
 * Runs one level scene. Awake publishes the static instance and initializes the pool, the bot
 * controller and the task controller, in that order. Start loads the save, binds the gold label,
 * applies the saved steering mode and shows the tutorial on a fresh save. A win, through
 * TaskController.MissionCompleted, or GameOver freezes time, swaps the game GUI for a result
 * screen and calls MIBEVO_Show.Instance.ShowNow two real seconds later. The scene-change methods
 * restore time before loading "game" or "menu".
 */
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    public BotController botController;
    public MonoPull pull;
    public WinScreen winMenu;
    public TaskController taskController;
    public Text moneyText;
    public GameObject lose_screen;
    public GameObject tutorialObject;
    public Transform player;

    private void Awake()
    {
        // instance is set before the Init calls because TaskController.Init, through SetMission,
        // moves GameManager.instance.player.
        instance = this;
        pull.Init();
        botController.Init();
        taskController.Init();
    }
    private void Start()
    {
        MIBEVO_Show.Instance.ShowNow();
        if (taskController != null) taskController.MissionCompleted += ShowWinMenu;
        // Reloads the saved values into PlayerData's statics before the lines below read Gold,
        // steeringType, tutorialCompleted and missionLevel.
        PlayerData.instance.LoadData();
        moneyText.text = PlayerData.Gold.ToString();
        // The static GoldChanged keeps this lambda after the scene unloads, and a destroyed Text
        // compares equal to null in Unity, so the check skips labels from earlier scenes.
        PlayerData.GoldChanged += () => { if (moneyText != null) moneyText.text = PlayerData.Gold.ToString(); };
        SetStereringType(PlayerData.steeringType);

        CheckTutorialComplition();

        MIBEVO_Show.Instance.show_on_timer = PlayerData.missionLevel == 0;
    }

    private void CheckTutorialComplition()
    {
        if (PlayerData.tutorialCompleted == 0)
        {
            tutorialObject.SetActive(true);
        }
    }

    public void TutorialCompleted()
    {
        PlayerData.instance.TutorialCompleted();
        PlayerData.instance.SaveData();
    }

    void ShowWinMenu()
    {
        Debug.Log(PlayerData.missionLevel);
        if (PlayerData.missionLevel == 1 || PlayerData.missionLevel == 3 || PlayerData.missionLevel == 5)
        {
            TalroDor.VSRATE.RateUsManager.ShowRateUsMessage();
        }

        // InvokeAdOnLevelEnded counts unscaled time, so it still finishes after Pause on the next
        // line sets timeScale to 0.
        StartCoroutine(InvokeAdOnLevelEnded());
        Pause();

        // Unlocks a level only when the player has just won their highest unlocked level, and
        // stops at 15. For example, missionLevel 4 with highestLevel 4 gives 5, while replaying
        // level 2 changes nothing.
        if (PlayerData.missionLevel == PlayerData.highestLevel && PlayerData.missionLevel < 15)
            PlayerData.highestLevel++;

        // rewards is indexed by missionLevel, so it needs an entry for every level that can be
        // won. The gold goes through PlayerData.Gold, whose setter fires GoldChanged and refreshes
        // moneyText.
        taskController.AddGold(taskController.rewards[PlayerData.missionLevel]);
        PlayerData.instance.SaveData();
 

        taskController.gameGUI.SetActive(false);
        winMenu.Show(taskController.rewards[PlayerData.missionLevel]);
        PlayerData.instance.SaveData();
        AudioManager.instance.PlaySound("win");
    }

    public void GameOver()
    {
        Pause();
        taskController.gameGUI.SetActive(false);
        lose_screen.SetActive(true);
        AudioManager.instance.PlaySound("fail");
        StartCoroutine(InvokeAdOnLevelEnded());
    }

    /// <summary>
    /// Waits two seconds of real time using Time.unscaledDeltaTime, because scaled waits would not
    /// advance while timeScale is 0.
    /// </summary>
    IEnumerator InvokeAdOnLevelEnded()
    {
        float timeElapsed = 0;
        while (timeElapsed < 2)
        {
            timeElapsed += Time.unscaledDeltaTime;
            yield return null;
        }
        MIBEVO_Show.Instance.ShowNow();
    }

    public void Pause()
    {
        Time.timeScale = 0f;
    }

    public void Play()
    {
        Time.timeScale = 1f;
    }

    /// <summary>
    /// Each scene change first sets timeScale back to 1, since timeScale is global and survives a
    /// scene load; without this the new scene would start frozen.
    /// </summary>
    public void Restart()
    {
        Play();
        SceneManager.LoadScene("game");
    }

    public void Menu()
    {
        Play();
        SceneManager.LoadScene("menu");
    }

    /// <summary>
    /// missionLevel is raised and saved before the reload, so TaskController.Init in the new scene
    /// sets up the next mission.
    /// </summary>
    public void NextLevel()
    {
        Play();
        PlayerData.missionLevel++;
        PlayerData.instance.SaveData();
        SceneManager.LoadScene("game");
    }

    /// <summary>
    /// Jumps to highestLevel without saving. It can also be run from the inspector context menu
    /// entry LoadHigest.
    /// </summary>
    [ContextMenu("LoadHigest")]
    public void LoadLast()
    {
        Play();
        PlayerData.missionLevel = PlayerData.highestLevel;
        SceneManager.LoadScene("game");
    }

    /// <summary>
    /// On the player's RCCCarControllerV2, type 1 enables the steering wheel, type 2 the
    /// accelerometer and type 3 neither. Any other value is stored but leaves the car's flags
    /// unchanged. A failed save only logs SaveException.
    /// </summary>
    public void SetStereringType(int i)
    {
        PlayerData.steeringType = i;
        var car = instance.player.GetComponent<RCCCarControllerV2>();
        if (PlayerData.steeringType == 1)
        {
            car.steeringWheelControl = true;
            car.useAccelerometerForSteer = false;
        }
        if (PlayerData.steeringType == 2)
        {
            car.steeringWheelControl = false;
            car.useAccelerometerForSteer = true;
        }
        if (PlayerData.steeringType == 3)
        {
            car.useAccelerometerForSteer = false;
            car.steeringWheelControl = false;
        }


        try
        {
            PlayerData.instance.SaveData();
        }
        catch (System.Exception)
        {
            Debug.Log("SaveException");
        }
      
    }

    /// <summary>
    /// Takes a pooled "Popup" object, shows the message in red at the player's position, then
    /// shifts it 0.2 units along the player's local up axis.
    /// </summary>
    public void Popup(string message)
    {
        var pop = pull.Pop("Popup").GetComponent<InGamePopup>();
        pop.Show(player.position, Color.red, message, 0f);
        pop.transform.Translate(0, 0.2f, 0, player);
    }
}
