using System.Collections;
using UnityEngine;

public partial class CarOptimizer
{
    public float distance = 150f;

    /// <summary>
    /// About once a second turns each tracked car on within distance of the player and off beyond
    /// it.
    /// </summary>
    IEnumerator DistanceOptimizer()
    {
        while (true)
        {
            for (int i = 0; i < children.Length; i++)
            {
                childrenGameobjecs[i].SetActive(Vector3.Distance(children[i].position, player.position) <= distance);
            }
            yield return new WaitForSeconds(1f);
        }
    }
}
