/*
 * Gathers every CarAI component under this object at start, caching the player transform and, for
 * each car, its Transform and GameObject, then starts the DistanceOptimizer coroutine.
 */
using UnityEngine;

public partial class CarOptimizer : MonoBehaviour
{
    private Transform player;
    private Transform[] children;
    private GameObject[] childrenGameobjecs;
    private CarAI[] carAI;

    private void Start()
    {
        player = GameManager.instance.player;
        carAI = GetComponentsInChildren<CarAI>();

        // Both arrays are sized from carAI, so index i names the same car in carAI, children and
        // childrenGameobjecs.
        children = new Transform[carAI.Length];
        childrenGameobjecs = new GameObject[carAI.Length];

        for (int i = 0; i < carAI.Length; i++)
        {
            children[i] = carAI[i].transform;
            childrenGameobjecs[i] = carAI[i].gameObject;
        }

        StartCoroutine(DistanceOptimizer());
    }
}
