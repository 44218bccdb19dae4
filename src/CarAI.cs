using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A traffic or bot car that drives from node to node along the Waypoint links.
/// </summary>
public class CarAI : MonoBehaviour
{
    public GameObject curNode;
    public float citySpeed = 10f;
    public float roadSpeed = 20f;

    private float speed;
    private GameObject prevNode;

    /// <summary>
    /// Outside the city the car drives at the faster road speed.
    /// </summary>
    public void UpdateSpeeds(bool inCity)
    {
        speed = inCity ? citySpeed : roadSpeed;
    }

    private void Update()
    {
        // Without a node the car stands.
        if (curNode == null) return;

        transform.LookAt(curNode.transform);
        transform.position = Vector3.MoveTowards(transform.position, curNode.transform.position, speed * Time.deltaTime);
        if (transform.position == curNode.transform.position)
        {
            NextNode();
        }
    }

    /// <summary>
    /// Picks a random linked node, turning back to the previous one only when there is no other.
    /// </summary>
    private void NextNode()
    {
        List<GameObject> nodes = new List<GameObject>();
        foreach (GameObject node in curNode.GetComponent<Waypoint>().possibleNodes)
        {
            if (node != null) nodes.Add(node);
        }
        if (nodes.Exists(x => x != prevNode)) nodes.RemoveAll(x => x == prevNode);

        prevNode = curNode;
        curNode = nodes.Count > 0 ? nodes[Random.Range(0, nodes.Count)] : null;
    }
}
