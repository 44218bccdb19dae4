/*
 * Marks one node of the traffic graph. At Awake it hides its own renderer and, unless manual,
 * links to neighbours by raycasting up to searchRange along its local forward, back, right and
 * left axes, and also up and down for VertNode. The first hit tagged Node in each direction goes
 * into a fixed slot of possibleNodes. Traffic nodes schedule TrafficLightCheck every 5 seconds
 * after a 1-second delay, and with noCollisions the node's Rigidbody stops detecting collisions.
 */
using UnityEngine;

public class Waypoint : MonoBehaviour
{
    /// <summary>
    /// Automatic slots are 0 forward, 1 back, 2 right, 3 left, 4 up and 5 down. The array must
    /// already be long enough, because Awake writes by index, and TrafficManager sends spawned cars
    /// toward slot 0.
    /// </summary>
    public GameObject[] possibleNodes;
    public bool manual = false;
    public bool actionNode = false;
    public bool VertNode = false;
    public bool trafficNode = false;
    public GameObject trafficLight;
    public bool redLight = false;
    /// <summary>
    /// Maximum length of each neighbour raycast, in world units.
    /// </summary>
    public float searchRange = 10f;
    public bool noCollisions = true;

    private void TrafficLightCheck()
    {

    }

    private void Awake()
    {
        // Requires a Renderer on the node. Switching it off keeps nodes visible while editing but
        // not during play.
        gameObject.GetComponent<Renderer>().enabled = false;
        if (trafficNode)
        {
            InvokeRepeating("TrafficLightCheck", 1f, 5f);
        }
        if (!manual)
        {
            Vector3 fwd = transform.TransformDirection(Vector3.forward);
            Vector3 r = transform.TransformDirection(Vector3.right);
            Vector3 u = transform.TransformDirection(Vector3.up);

            RaycastHit hit = new RaycastHit();
            // A raycast reports only the nearest collider. If that collider is not tagged Node,
            // the slot keeps its inspector value, so any object in between blocks the link.
            if (Physics.Raycast(transform.position, fwd, out hit, searchRange))
            {
                if (hit.transform.gameObject.tag == "Node")
                {
                    // Debug.DrawLine shows only in the Scene view and lasts a single frame.
                    Debug.DrawLine(transform.position, hit.point, Color.red);
                    possibleNodes[0] = hit.transform.gameObject;
                }
            }
            if (Physics.Raycast(transform.position, -fwd, out hit, searchRange))
            {
                if (hit.transform.gameObject.tag == "Node")
                {
                    Debug.DrawLine(transform.position, hit.point, Color.red);
                    possibleNodes[1] = hit.transform.gameObject;
                }
            }
            if (Physics.Raycast(transform.position, r, out hit, searchRange))
            {
                if (hit.transform.gameObject.tag == "Node")
                {
                    Debug.DrawLine(transform.position, hit.point, Color.red);
                    possibleNodes[2] = hit.transform.gameObject;
                }
            }
            if (Physics.Raycast(transform.position, -r, out hit, searchRange))
            {
                if (hit.transform.gameObject.tag == "Node")
                {
                    Debug.DrawLine(transform.position, hit.point, Color.red);
                    possibleNodes[3] = hit.transform.gameObject;
                }
            }
            // Vertical links are searched only on nodes flagged VertNode.
            if (VertNode)
            {
                if (Physics.Raycast(transform.position, u, out hit, searchRange))
                {
                    if (hit.transform.gameObject.tag == "Node")
                    {
                        Debug.DrawLine(transform.position, hit.point, Color.red);
                        possibleNodes[4] = hit.transform.gameObject;
                    }
                }
                if (Physics.Raycast(transform.position, -u, out hit, searchRange))
                {
                    if (hit.transform.gameObject.tag == "Node")
                    {
                        Debug.DrawLine(transform.position, hit.point, Color.red);
                        possibleNodes[5] = hit.transform.gameObject;
                    }
                }
            }
        }

        // A Rigidbody is required here when noCollisions is true.
        if (noCollisions)
        {
            // Turning off detectCollisions stops this node's Rigidbody from colliding with other
            // bodies.
            GetComponent<Rigidbody>().detectCollisions = false;
        }
    }
}
