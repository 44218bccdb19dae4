/*
 * Sets up the current mission from parallel per-level arrays: the target zone's position and
 * radius, the player's start pose and the description text. A trigger sphere marks when the player
 * is inside the zone and hides the guiding arrow, and a coroutine keeps the arrow aimed at the
 * zone. Evacuated cars are counted through IncrementItem. On levels 1 to 15, each increment after
 * the first car fires MissionCompleted, which GameManager and Timer subscribe to.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(SphereCollider))]
public class TaskController : MonoBehaviour
{
    public WinScreen win_screen;
    public GameObject lose_screen;
    public TextManager textManager;
    public GameObject gameGUI;
    public Transform arrow;

    /// <summary>
    /// True while the player is inside the trigger sphere, and set true at once for a mission whose
    /// radius is 0.
    /// </summary>
    public bool correct_zone = false;

    /// <summary>
    /// positions, radiuses, rewards, descriptions and startPosition are indexed by mission id, so
    /// each needs an element for every mission level.
    /// </summary>
    public Transform[] positions;

    public float[] radiuses;

    public int[] rewards;

    public string[] special_names; 

    public string[] descriptions;
    public Transform[] startPosition;

    /// <summary>
    /// Set by SetMission and read later by the arrow coroutine, the gizmo, the reward lookup and
    /// the delayed description handler.
    /// </summary>
    private int ID;

    private int currentCarsEvacuated;
    /// <summary>
    /// Each set raises ItemIncremented with CarEvacuated, even when the value does not change.
    /// </summary>
    public int CurrentCarsEvacuated
    {
        get { return currentCarsEvacuated; }
        set
        {
            currentCarsEvacuated = value;
            if (ItemIncremented != null)
                ItemIncremented(ItemType.CarEvacuated);
        }
    }

    Vector3 tmpVect3 = new Vector3();

    public Action MissionCompleted;
    public Action<ItemType> ItemIncremented;

    public void Init()
    {
        // GameManager.Awake calls Init after setting GameManager.instance, which SetMission needs
        // in order to move the player.
        SetMission(PlayerData.missionLevel);

        if (positions != null && radiuses != null) StartCoroutine(CrUpdateArrow());
        if (PlayerData.missionLevel >= 1 && PlayerData.missionLevel <= 15)
        {
            // After any increment, a count of 1 or more fires MissionCompleted, so the first
            // evacuated car wins the mission and each later increment fires it again.
            ItemIncremented += (ItemType c) =>
            {
                if(currentCarsEvacuated >= 1)
                    if(MissionCompleted!=null) MissionCompleted();
            };
        }

    }

    public void SetNewTarget(Transform target)
    {
        transform.position = target.position;
    }

    IEnumerator CrUpdateArrow()
    {
        // Runs only while the current radius is non-zero. Each frame it aims the arrow at this
        // zone, then forces the pitch to 60 degrees, keeping only the heading from LookAt.
        while (radiuses[ID]!=0)
        {
            arrow.LookAt (transform);
            tmpVect3 = arrow.eulerAngles;
            tmpVect3.x = 60f;
            arrow.eulerAngles = tmpVect3;
            yield return null;
        }
    }

    public void SetMission(int id)
    {
        ID = id;

        // A radius of 0 means no target zone: the trigger is disabled and correct_zone starts
        // true.
        if (radiuses[id] == 0)
        {
            GetComponent<SphereCollider>().enabled = false;
            correct_zone = true;
            if(arrow!=null) arrow.gameObject.SetActive(false);
        }
        else
        {
            GetComponent<SphereCollider>().enabled = true;
            arrow.gameObject.SetActive(true);
            // With no position assigned, the zone stays where the scene placed it.
            if (positions[id] != null) transform.position = positions[id].position;
            GetComponent<SphereCollider>().radius = radiuses[id]; Debug.Log(radiuses[id]);
            correct_zone = false;
        }

        // Moves the player car to the mission's start point only when one is assigned.
        if (startPosition[id] != null)
        {
            GameManager.instance.player.transform.position = startPosition[id].position;
            GameManager.instance.player.transform.rotation = startPosition[id].rotation;
        }

        // This reads Tutorial from PlayerPrefs, not PlayerData.tutorialCompleted, so a completion
        // that has not been saved yet counts as not done.
        if (textManager != null && PlayerPrefs.GetInt("Tutorial") == 1)
        {
            // Descriptions store line breaks as a backslash followed by n, and these become real
            // newlines here.
            textManager.ShowText(descriptions[id].Replace("\\n", "\n"));
        }
        else
        {
            // Otherwise the description waits for TutorialComplitedEvent. The handler reads ID
            // when it fires, and because it stays on the static event after the scene changes, it
            // checks textManager for null.
            PlayerData.TutorialComplitedEvent += () => { if (textManager != null) textManager.ShowText(descriptions[ID].Replace("\\n", "\n")); };
        }
    }

    public void AddGold(int reward)
    {
        PlayerData.Gold += reward;
    }

    private void OnTriggerEnter(Collider col)
    {
        // Only an object tagged Player toggles the zone: entering hides the arrow and leaving
        // shows it again.
        if (col.tag != "Player") return;
        correct_zone = true;
        arrow.gameObject.SetActive(false);
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.tag != "Player") return;
        correct_zone = false;
        arrow.gameObject.SetActive(true);
    }

    /// <summary>
    /// Outside play mode ID is 0, so the editor draws mission 0's radius.
    /// </summary>
    private void OnDrawGizmos()
    {
        Gizmos.color = new Color(1, 0, 0, 0.5f);
        Gizmos.DrawSphere(transform.position, radiuses[ID]);
    }

    /// <summary>
    /// When GameManager is subscribed, ShowWinMenu has already done the unlock. For example,
    /// missionLevel 4 and highestLevel 4 become 5 there, so the check here compares 4 with 5 and
    /// does nothing.
    /// </summary>
    public void CompleteMission()
    {

        MissionCompleted();
        if ((PlayerData.missionLevel == PlayerData.highestLevel) && PlayerData.missionLevel < 15)
        {
            PlayerData.highestLevel++;
            PlayerData.instance.SaveData();
        }

        gameGUI.SetActive(false);
        win_screen.Show(rewards[ID]);
    }

    /// <summary>
    /// Only CarEvacuated is counted; every other item type is ignored.
    /// </summary>
    public void IncrementItem(ItemType item, int quantity = 1)
    {
        switch (item)
        {
            case ItemType.CarEvacuated:
                CurrentCarsEvacuated += quantity;
                break;
            default:
                break;
        }
    }
}
