/*
 * Couples the player's tow truck to a car and applies crash penalties. Each frame it checks both
 * Tow tips; when both hold the same car and the cooldown has passed, it attaches a
 * ConfigurableJoint to that car's Rigidbody, marks the car coupled and raises CarCoupled. It
 * releases the car and restarts a 3-second cooldown when the tow is switched off or uncoupled, or
 * when the connected body is gone. Start scales animation speed, torque and brakes by the saved
 * upgrade levels. Hard collisions cost 30 seconds from an active timer, at most once every 5
 * seconds.
 */
using UnityEngine;

public enum ItemType
{
    CarEvacuated,
    Default,
    No
}

public enum GameRegime
{
    Missions,
    Free
}

public enum Wheeles
{
    Back,
    Forward
}

public enum EvacuationState
{
    Coupled,
    Decoupled
}

public class TowController : MonoBehaviour
{
    void Start()
    {
        // Starting the timers at their thresholds lets the first coupling and the first crash
        // penalty happen as soon as one frame's deltaTime pushes them past 3 and 5.
        damageTimer = 5;
        coolDownTimer = 3;

        towButton = towObject.GetComponent<RCCUIDashboardButton>();
        // Relays the dashboard's decouple press to this class's CarDecoupled listeners.
        towButton.CarDecouple += () =>
        {
            if (CarDecoupled != null)
            {
                CarDecoupled();
            }
        };

        rcc = GameObject.Find("Player").GetComponent<RCCCarControllerV2>();
        rcc.anim.speed = 0.4f;
        // Each upgrade level adds a tenth: towLevel 2 gives an animation speed of 0.6, and
        // engineLevel 3 raises engineTorque to 1.3 times its base; brake levels scale brake the
        // same way.
        rcc.anim.speed += PlayerData.towLevel / 10f;
        rcc.engineTorque += rcc.engineTorque * PlayerData.engineLevel / 10f;
        rcc.brake += rcc.brake * PlayerData.breaksLevel / 10f;
    }

    private void Update()
    {
        damageTimer += Time.deltaTime;
        coolDownTimer += Time.deltaTime;

        // Releases the car when tow is off, the coupled body is gone, or tow is on but uncoupled.
        // Resetting coolDownTimer blocks recoupling for 3 seconds.
        if(!rcc.towOn && joint || (joint && joint.connectedBody == null || (rcc.towOn && rcc.towCoupled == false && joint)))
        {
            car.ChangeState(EvacuationState.Decoupled);
            car = null;
            Destroy(joint);
            coolDownTimer = 0;
            return;
        }

        // Coupling needs both tips to hold the same car, no attached joint, and more than 3
        // seconds since the last release; an existing joint component is reused.
        if (towTipLeft.carToEvacuate != null && towTipRight.carToEvacuate != null)
        {
            if(joint == null || joint.connectedBody == null)
            {
                if (towTipLeft.carToEvacuate == towTipRight.carToEvacuate && coolDownTimer > 3)
                {
                    rcc.towCoupled = true;
                    Debug.Log("сцепить");
                    if (joint == null)
                    {
                        joint = gameObject.AddComponent<ConfigurableJoint>();
                    }
                    SetUpJoint();

                    car = towTipLeft.carToEvacuate.GetComponent<CarEvacuation>();
                    car.ChangeState(EvacuationState.Coupled);
                    CarCoupled(towTipLeft.carToEvacuate.name);
                }
            }
        }
    }

    /// <summary>
    /// Locks all linear motion so the car follows the truck's position rigidly, while letting it
    /// turn up to 50 degrees about X and Y and only 3 about Z.
    /// </summary>
    private void SetUpJoint()
    {
        joint.xMotion = ConfigurableJointMotion.Locked;
        joint.yMotion = ConfigurableJointMotion.Locked;
        joint.zMotion = ConfigurableJointMotion.Locked;


        joint.angularXMotion = ConfigurableJointMotion.Limited;
        joint.angularYMotion = ConfigurableJointMotion.Limited;
        joint.angularZMotion = ConfigurableJointMotion.Limited;


        SoftJointLimit low = new SoftJointLimit();
        low.limit = -50;
        low.bounciness = 0f;
        low.contactDistance = 0f;
        joint.lowAngularXLimit = low;

        SoftJointLimit high = new SoftJointLimit();
        high.limit = 50;
        high.bounciness = 0f;
        high.contactDistance = 0f;
        joint.highAngularXLimit = high;

        joint.connectedAnchor = Vector3.forward * 2f;

        SoftJointLimit angularY = new SoftJointLimit();
        angularY.limit = 50;
        angularY.bounciness = 0f;
        angularY.contactDistance = 0f;
        joint.angularYLimit = angularY;

        SoftJointLimit angularZ = new SoftJointLimit();
        angularZ.limit = 3;
        angularZ.bounciness = 0f;
        angularZ.contactDistance = 0f;
        joint.angularZLimit = angularZ;


        joint.anchor = new Vector3(0, 0, - 8.56f);
        joint.axis = Vector3.forward;
        joint.secondaryAxis = Vector3.up;
        joint.autoConfigureConnectedAnchor = true;
        joint.connectedBody = towTipLeft.carToEvacuate.GetComponent<Rigidbody>();
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Only impacts with at least one contact and a relative speed of 5 or more count, and a
        // second penalty within 5 seconds of the last is skipped.
        if(collision.contacts.Length < 1 ||  collision.relativeVelocity.magnitude < 5f)
        {
            return;
        }

        if(damageTimer > 5)
        {
            damageTimer = 0;
            Debug.Log("Boom");
            if (timer.timerActive)
            {
                // The penalty is clamped at zero: 45 seconds left becomes 15, and 20 becomes 0.
                if(timer.residualTime > 30f)
                {
                    timer.residualTime -= 30;
                }
                else
                {
                    timer.residualTime = 0;
                }

                GameManager.instance.Popup("-30 sec");
            }
        }
    }

    public Tow towTipRight;
    public Tow towTipLeft;
    [SerializeField] Collider towCollider;
    [SerializeField] GameObject towObject;
    [SerializeField] private Timer timer;

    public System.Action<string> CarCoupled;
    public System.Action CarDecoupled;

    private CarEvacuation car;
    private ConfigurableJoint joint;
    private RCCCarControllerV2 rcc;
    private RCCUIDashboardButton towButton;
    private float damageTimer;
    private float coolDownTimer;
}
