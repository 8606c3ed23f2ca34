// Engine stand-in: Physics: gravity, the fixed step that moves bodies, raycasts against box colliders, and the host's trigger and collision events.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        const int DefaultRaycastLayers = ~(1 << 2);
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        // One fixed step: gravity (not for a body with a grounded wheel, which cannot sink), drag,
        // constraints, then velocity moves and angular velocity turns each body; wheels follow their body.
        internal static void Step(float dt)
        {
            var bodies = new List<Rigidbody>();
            var bodies2D = new List<Rigidbody2D>();
            var wheels = new List<WheelCollider>();
            foreach (var go in EngineHost.Objects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (var c in go.components.ToArray())
                {
                    if (c.destroyed) continue;
                    if (c is Rigidbody rb) bodies.Add(rb);
                    else if (c is Rigidbody2D rb2) bodies2D.Add(rb2);
                    else if (c is WheelCollider wc && wc.enabled) wheels.Add(wc);
                }
            }
            var grounded = new HashSet<Rigidbody>();
            foreach (var w in wheels)
                if (w.isGrounded && w.attachedRigidbody != null) grounded.Add(w.attachedRigidbody);
            // No contacts are solved here: bodies pass through colliders and through one another,
            // unlike Unity's physics step.
            foreach (var rb in bodies)
                if (!rb.isKinematic) rb.Integrate(dt, grounded.Contains(rb));
            // A Rigidbody2D only moves by its velocity here, with no gravity, where Unity's 2D
            // physics also pulls it by Physics2D.gravity scaled by its gravityScale.
            foreach (var rb in bodies2D)
                rb.transform.position += new Vector3(rb.velocity.x, rb.velocity.y, 0f) * dt;
            foreach (var w in wheels) w.UpdateRpm(dt);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = new RaycastHit();
            float length = direction.magnitude;
            if (length <= 0f) return false;
            Vector3 dir = direction / length;
            bool found = false;
            foreach (var go in EngineHost.Objects())
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (var c in go.components)
                {
                    if (!(c is BoxCollider box) || box.destroyed || !box.enabled) continue;
                    if (box.Intersect(origin, dir, out float t, out Vector3 normal) && t <= distance && (!found || t < hitInfo.distance))
                    {
                        found = true;
                        hitInfo = new RaycastHit { point = origin + dir * t, normal = normal, distance = t, hitCollider = box };
                    }
                }
            }
            return found;
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers)
        {
            Vector3 d = end - start;
            return Raycast(start, d, out hitInfo, d.magnitude, layerMask);
        }

        // Host: OnTriggerEnter/OnTriggerExit(Collider other) to both sides, each getting the other's collider;
        // nothing where either side's collider is disabled.
        public static void FireTrigger(GameObject a, GameObject b, bool enter)
        {
            string message = enter ? "OnTriggerEnter" : "OnTriggerExit";
            Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
            if (Disabled(ca) || Disabled(cb)) return;
            Send(a, message, cb);
            Send(b, message, ca);
        }

        // Host: OnCollisionEnter/Stay/Exit(Collision) to both sides; phase is "Enter", "Stay" or "Exit".
        public static void FireCollision(GameObject a, GameObject b, string phase)
        {
            if (Disabled(a.GetComponent<Collider>()) || Disabled(b.GetComponent<Collider>())) return;
            string message = "OnCollision" + phase;
            Send(a, message, MakeCollision(a, b));
            Send(b, message, MakeCollision(b, a));
        }

        static bool Disabled(Collider c)
        {
            return c != null && !c.enabled;
        }

        static Collision MakeCollision(GameObject self, GameObject other)
        {
            Rigidbody selfBody = Rigidbody.Of(self), otherBody = Rigidbody.Of(other);
            Vector3 selfVelocity = selfBody != null ? selfBody.velocity : Vector3.zero;
            Vector3 otherVelocity = otherBody != null ? otherBody.velocity : Vector3.zero;
            Vector3 p = self.transform.position, q = other.transform.position;
            // The one contact is the midpoint of the two transforms, with a normal along the line
            // between them, not a point on the colliders' surfaces as Unity reports.
            Vector3 normal = (p - q).sqrMagnitude > 0f ? (p - q).normalized : Vector3.up;
            Collider thisCollider = self.GetComponent<Collider>(), otherCollider = other.GetComponent<Collider>();
            return new Collision
            {
                collider = otherCollider,
                rigidbody = otherBody,
                relativeVelocity = otherVelocity - selfVelocity,
                contacts = new[] { new ContactPoint { point = (p + q) * 0.5f, normal = normal, thisCollider = thisCollider, otherCollider = otherCollider } }
            };
        }

        // The side's own scripts, then those on its rigidbody's object, as the engine sends them.
        static void Send(GameObject side, string message, object arg)
        {
            var receivers = new List<MonoBehaviour>();
            foreach (var c in side.components) if (c is MonoBehaviour mb) receivers.Add(mb);
            Rigidbody body = Rigidbody.Of(side);
            if (body != null && body.gameObject != side)
                foreach (var c in body.gameObject.components) if (c is MonoBehaviour mb) receivers.Add(mb);
            // Disabled scripts are skipped here, whereas Unity also sends trigger and collision
            // messages to disabled MonoBehaviours.
            foreach (var mb in receivers)
                if (!mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy) EngineHost.Message(mb, message, arg);
        }
    }

    public struct RaycastHit
    {
        internal Collider hitCollider;
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get { return hitCollider; } }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public Collider thisCollider { get; internal set; }
        public Collider otherCollider { get; internal set; }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public Rigidbody rigidbody { get; internal set; }
        public Vector3 relativeVelocity { get; internal set; }
        public ContactPoint[] contacts { get; internal set; }
    }
}
