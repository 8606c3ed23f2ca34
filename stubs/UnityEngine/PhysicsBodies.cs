// Engine stand-in: Rigidbody and Rigidbody2D: forces change velocities at once; Physics.Step moves them.
using System;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
    public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic }
    public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        public float maxAngularVelocity = 7f;
        public Vector3 velocity;
        // Radians a second, in world axes.
        public Vector3 angularVelocity;
        public Vector3 centerOfMass;
        public bool useGravity = true;
        public bool isKinematic;
        public RigidbodyConstraints constraints;
        public RigidbodyInterpolation interpolation;
        public CollisionDetectionMode collisionDetectionMode;

        /// <summary>
        /// Forces reach velocity at the call, even on a kinematic body, where Unity ignores forces
        /// on kinematic bodies.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { velocity += Change(force, mode); }
        public void AddRelativeForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddForce(transform.TransformDirection(new Vector3(x, y, z)), mode); }
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { angularVelocity += Change(torque, mode); }
        public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddTorque(new Vector3(x, y, z), mode); }
        public void AddRelativeTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddTorque(transform.TransformDirection(new Vector3(x, y, z)), mode); }

        // Torques use the mass as the inertia about every axis.
        Vector3 Change(Vector3 v, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force: return v / mass * Time.fixedDeltaTime;
                case ForceMode.Acceleration: return v * Time.fixedDeltaTime;
                case ForceMode.Impulse: return v / mass;
                default: return v;
            }
        }

        // The nearest Rigidbody on the object or above it.
        internal static Rigidbody Of(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parentTransform)
            {
                var body = t.gameObject.GetComponent<Rigidbody>();
                if (body != null) return body;
            }
            return null;
        }

        internal void Integrate(float dt, bool grounded)
        {
            Vector3 g = Physics.gravity, down = g.sqrMagnitude > 0f ? g.normalized : Vector3.down;
            if (grounded)
            {
                float sink = Vector3.Dot(velocity, down);
                if (sink > 0f) velocity -= down * sink;
            }
            else if (useGravity) velocity += g * dt;
            velocity *= Mathf.Clamp01(1f - drag * dt);
            angularVelocity *= Mathf.Clamp01(1f - angularDrag * dt);
            if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;
            velocity = Freeze(velocity, RigidbodyConstraints.FreezePositionX, RigidbodyConstraints.FreezePositionY, RigidbodyConstraints.FreezePositionZ);
            angularVelocity = Freeze(angularVelocity, RigidbodyConstraints.FreezeRotationX, RigidbodyConstraints.FreezeRotationY, RigidbodyConstraints.FreezeRotationZ);
            transform.position += velocity * dt;
            float speed = angularVelocity.magnitude;
            // The turn is about the transform's pivot and centerOfMass is never read, while Unity
            // turns a body about its center of mass.
            if (speed > 0f) transform.rotation = Quaternion.AngleAxis(speed * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
        }

        // Frozen axes are world axes.
        Vector3 Freeze(Vector3 v, RigidbodyConstraints x, RigidbodyConstraints y, RigidbodyConstraints z)
        {
            if ((constraints & x) != 0) v.x = 0f;
            if ((constraints & y) != 0) v.y = 0f;
            if ((constraints & z) != 0) v.z = 0f;
            return v;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }
}
