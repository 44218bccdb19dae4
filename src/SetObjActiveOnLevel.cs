/*
 * At start, activates the object listed for the current mission level and deactivates that level's
 * group of objects. Both arrays are indexed by PlayerData.missionLevel, so each needs an element
 * for every level that can load.
 */
using UnityEngine;

public class SetObjActiveOnLevel : MonoBehaviour
{
    public GameObject[] setActiveObj; // Levels
    public InactiveObjects[] setInactiveObj; // Levels at 0 index has empty

    [System.Serializable]
    public class InactiveObjects {
        public GameObject[] objects;
    }

    private void Start()
    {
        if (setActiveObj[PlayerData.missionLevel] != null)
        {
            setActiveObj[PlayerData.missionLevel].SetActive(true);
        }
       
        // A level with nothing to hide can hold an empty objects array, which loops zero times.
        if(setInactiveObj[PlayerData.missionLevel] != null)
        {
            foreach (var item in setInactiveObj[PlayerData.missionLevel].objects)
            {
                item.SetActive(false);
            }
        }

    }
}
