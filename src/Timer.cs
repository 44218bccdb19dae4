/*
 * Runs a countdown only on mission levels listed in levels, starting from the matching entry of
 * time in seconds. It ticks once per second and shows mm:ss. When it reaches zero, TimeRunOut ends
 * the game through GameManager, unless the mission was already completed, in which case the timer
 * hides itself.
 */
using System.Collections;
using UnityEngine.UI;
using System;
using UnityEngine;

public class Timer : MonoBehaviour
{
    public Text timerText;
    public GameObject timerObj;
    public float residualTime;
    public bool timerActive;

    public int[] levels;
    public float[] time;

    bool missionComplete = false;

    public event Action TimeRunOut;

    private void Start()
    {
        timerText.gameObject.SetActive(false);
        timerObj.SetActive(false);
        timerActive = false;
        var levelIndex = -1;
       
        // levels and time are parallel arrays. If a level appears twice, the last match sets
        // levelIndex, but OnTimeRunOut is subscribed once per match.
        for (int i = 0; i < levels.Length; i++)
        {
            if (PlayerData.missionLevel == levels[i])
            {
                levelIndex = i;
                timerText.gameObject.SetActive(true);
                timerObj.SetActive(true);
                timerActive = true;
                TimeRunOut += OnTimeRunOut;
                
            }
        }
        if (levelIndex != -1)
        {
           StartCountDown(time[levelIndex]);
        }
        // Subscribes even when no countdown runs, so missionComplete is tracked on every level.
        GameManager.instance.taskController.MissionCompleted += PlayerCompletedMission;
    }

    private void PlayerCompletedMission()
    {
        missionComplete = true;
    }

    private void OnTimeRunOut()
    {
        if (!missionComplete)
            GameManager.instance.GameOver();
        else
            gameObject.SetActive(false);
    }

    public void StartCountDown(float seconds)
    {
        residualTime = seconds;
        var time = TimeSpan.FromSeconds(residualTime);
        // D2 pads to two digits, and Minutes drops whole hours, so 3725 seconds shows 02:05.
        timerText.text = string.Format("{0:D2}:{1:D2}", time.Minutes, time.Seconds);
        StartCoroutine(CountDown());
    }

    IEnumerator CountDown()
    {
        while (residualTime > 0)
        {
            // WaitForSeconds uses scaled time, so the countdown halts while the game is paused at
            // timeScale 0.
            yield return new WaitForSeconds(1);
            residualTime--;
            UpdateText();
        }
        TimeRunOut();
    }

    void UpdateText()
    {
        // A fractional start such as 2.5 goes 1.5, 0.5, then -0.5. The clamp turns that into
        // 00:00, and the loop then ends.
        if (residualTime < 0) residualTime = 0;
        var time = TimeSpan.FromSeconds(residualTime);
        timerText.text = string.Format("{0:D2}:{1:D2}", time.Minutes, time.Seconds);
    }

    /// <summary>
    /// Changes only residualTime. The label catches up on the next tick.
    /// </summary>
    public void AddTime(float amountOfTime)
    {
        this.residualTime += amountOfTime;
    }
}
