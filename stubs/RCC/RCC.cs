// Stand-in for the Realistic Car Controller asset: the fields the game reads and writes, and the
// dashboard button's decouple action. No driving physics.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool steeringWheelControl;
    public bool useAccelerometerForSteer;
    public Animator anim;
    public bool towOn;
    public bool towCoupled;
    public float engineTorque;
    public float brake;
    public bool changingGear;
    public bool automaticGear;
    public bool reverseGear;
}

public class RCCUIDashboardButton : MonoBehaviour
{
    public System.Action CarDecouple;
}
