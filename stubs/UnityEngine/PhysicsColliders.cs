// Engine stand-in: colliders (boxes are what raycasts hit), wheel colliders grounded by the host, the character controller and joints (stored only).
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody { get { return Rigidbody.Of(gameObject); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        // Where a ray (unit direction) enters the oriented box; a ray starting inside does not hit it.
        internal bool Intersect(Vector3 origin, Vector3 dir, out float t, out Vector3 normal)
        {
            t = 0f; normal = Vector3.zero;
            Quaternion rot = transform.rotation, inverse = Quaternion.Inverse(rot);
            Vector3 s = transform.lossyScale;
            var half = new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), Mathf.Abs(size.z * s.z)) * 0.5f;
            Vector3 o = inverse * (origin - transform.TransformPoint(center)), d = inverse * dir;
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            int axis = -1;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < -half[i] || o[i] > half[i]) return false;
                    continue;
                }
                float t1 = (-half[i] - o[i]) / d[i], t2 = (half[i] - o[i]) / d[i];
                if (t1 > t2) { float swap = t1; t1 = t2; t2 = swap; }
                if (t1 > enter) { enter = t1; axis = i; }
                if (t2 < exit) exit = t2;
                if (enter > exit) return false;
            }
            if (axis < 0 || enter < 0f) return false;
            Vector3 n = Vector3.zero;
            n[axis] = d[axis] > 0f ? -1f : 1f;
            normal = rot * n;
            t = enter;
            return true;
        }
    }

    public class SphereCollider : Collider { }

    public class CapsuleCollider : Collider { }
    public class MeshCollider : Collider { }

    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public class CharacterController : Collider
    {
        public CollisionFlags Move(Vector3 motion)
        {
            // The whole motion is applied with no collision or sliding and None is always
            // returned, whereas Unity stops and slides the controller against colliders and
            // reports which sides touched.
            transform.position += motion;
            return CollisionFlags.None;
        }
    }

    public struct WheelFrictionCurve
    {
        public float extremumSlip { get; set; }
        public float extremumValue { get; set; }
        public float asymptoteSlip { get; set; }
        public float asymptoteValue { get; set; }
        public float stiffness { get; set; }
    }

    public struct WheelHit { }

    // Which wheels touch the ground the host says through `grounded`; the rest is stored, but for rpm.
    public class WheelCollider : Collider
    {
        const float WheelMass = 1f;
        public bool grounded;
        public float radius = 0.5f;
        public float motorTorque;
        public float brakeTorque;
        public float steerAngle;
        public WheelFrictionCurve forwardFriction { get; set; } = DefaultCurve();
        public WheelFrictionCurve sidewaysFriction { get; set; } = DefaultCurve();
        public float rpm { get; private set; }

        static WheelFrictionCurve DefaultCurve()
        {
            return new WheelFrictionCurve { extremumSlip = 1f, extremumValue = 20000f, asymptoteSlip = 2f, asymptoteValue = 10000f, stiffness = 1f };
        }

        public bool isGrounded { get { return grounded && enabled && !destroyed && gameObject.activeInHierarchy; } }

        // Grounded: rolls with the body's speed along the wheel's forward. In the air: keeps spinning, slowed by the brake.
        internal void UpdateRpm(float dt)
        {
            if (radius <= 0f) return;
            Rigidbody body = attachedRigidbody;
            if (isGrounded && body != null)
                rpm = Vector3.Dot(body.velocity, transform.forward) / (2f * Mathf.PI * radius) * 60f;
            else if (!isGrounded && brakeTorque > 0f)
                rpm = Mathf.MoveTowards(rpm, 0f, brakeTorque / (0.5f * WheelMass * radius * radius) * dt * 60f / (2f * Mathf.PI));
        }
    }

    public enum ConfigurableJointMotion { Locked, Limited, Free }

    public class Joint : Component
    {
        public Rigidbody connectedBody;
        public bool autoConfigureConnectedAnchor = true;
    }

    public class ConfigurableJoint : Joint
    {
        public ConfigurableJointMotion xMotion = ConfigurableJointMotion.Free;
        public ConfigurableJointMotion yMotion = ConfigurableJointMotion.Free;
        public ConfigurableJointMotion zMotion = ConfigurableJointMotion.Free;
        public ConfigurableJointMotion angularXMotion = ConfigurableJointMotion.Free;
        public ConfigurableJointMotion angularYMotion = ConfigurableJointMotion.Free;
        public ConfigurableJointMotion angularZMotion = ConfigurableJointMotion.Free;
    }
}
