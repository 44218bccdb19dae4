// Stand-in for the Unity engine (UnityEngine): colliders, bodies and joints that hold their values,
// and raycasts against sphere colliders. No physics simulation. Not Unity's code.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool detectCollisions = true;
    }

    public enum ConfigurableJointMotion
    {
        Locked,
        Limited
    }

    public struct SoftJointLimit
    {
        public float limit;
        public float bounciness;
        public float contactDistance;
    }

    public class ConfigurableJoint : Component
    {
        public Rigidbody connectedBody;
        public Vector3 anchor;
        public Vector3 connectedAnchor;
        public Vector3 axis;
        public Vector3 secondaryAxis;
        public bool autoConfigureConnectedAnchor;
        public ConfigurableJointMotion xMotion, yMotion, zMotion;
        public ConfigurableJointMotion angularXMotion, angularYMotion, angularZMotion;
        public SoftJointLimit lowAngularXLimit, highAngularXLimit, angularYLimit, angularZLimit;
    }

    public struct ContactPoint
    {
    }

    /// <summary>
    /// Built by the host and delivered with SendMessage("OnCollisionEnter", collision).
    /// </summary>
    public class Collision
    {
        public Vector3 relativeVelocity;
        public ContactPoint[] contacts = new ContactPoint[0];
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;

        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest enabled sphere collider of an active object that the ray enters within
        /// maxDistance; colliders that hold the ray's origin are left out.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            float nearest = maxDistance;
            bool found = false;
            foreach (GameObject go in Engine.objects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    SphereCollider sphere = c as SphereCollider;
                    if (sphere == null || !sphere.enabled) continue;
                    Vector3 toCenter = sphere.transform.position - origin;
                    float r2 = sphere.radius * sphere.radius;
                    if (toCenter.sqrMagnitude <= r2) continue;
                    float along = Vector3.Dot(toCenter, d);
                    float miss2 = toCenter.sqrMagnitude - along * along;
                    if (along < 0 || miss2 > r2) continue;
                    float distance = along - (float)Math.Sqrt(r2 - miss2);
                    if (distance > nearest) continue;
                    nearest = distance;
                    hitInfo = new RaycastHit { point = origin + d * distance, collider = sphere };
                    found = true;
                }
            }
            return found;
        }
    }
}
