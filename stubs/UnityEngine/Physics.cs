// Stand-in for the Unity engine (UnityEngine): plain physics. Bodies move by their velocity,
// colliders have world-aligned bounds, overlaps send the trigger and collision messages, rays test
// the bounds.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public bool useGravity = true, isKinematic;
        public float mass = 1f;

        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
        /// <summary>
        /// Sets the transform at once, whereas Unity moves a body given to MovePosition during the
        /// next physics step.
        /// </summary>
        public void MovePosition(Vector3 p) => transform.position = p;
        public void MoveRotation(Quaternion q) => transform.rotation = q;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            switch (mode)
            {
                case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
                case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                default: velocity += force; break;
            }
        }

        public void AddExplosionForce(float force, Vector3 at, float radius)
        {
            Vector3 d = transform.position - at;
            if (d.magnitude > radius) return;
            velocity += (d.sqrMagnitude > 1e-6f ? d.normalized : Vector3.up) * force * (1 - d.magnitude / radius) / mass;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    var r = t.GetComponent<Rigidbody>();
                    if (r != null) return r;
                }
                return null;
            }
        }
        protected virtual Vector3 extents => Vector3.one * 0.5f;
        /// <summary>
        /// The box is centred on the transformed center and sized by the scaled extents, but the
        /// collider's rotation is never applied, whereas Unity's bounds enclose the rotated shape.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector3 e = Vector3.Scale(extents, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
                return new Bounds(transform.TransformPoint(center), e * 2f);
            }
        }
        public Vector3 ClosestPointOnBounds(Vector3 p) => bounds.ClosestPoint(p);
        internal bool Solid => !isTrigger && !(this is WheelCollider);
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        protected override Vector3 extents => size * 0.5f;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        protected override Vector3 extents => Vector3.one * radius;
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f, height = 2f;
        protected override Vector3 extents => new Vector3(radius, Mathf.Max(radius, height / 2), radius);
    }

    /// <summary>
    /// No mesh is read here: the box is always the default one-unit cube scaled by the transform,
    /// while Unity fits the collider to its mesh.
    /// </summary>
    public class MeshCollider : Collider
    {
        public bool convex;
    }

    /// <summary>Grounded when a short ray down from its centre meets a collider; its torque drives the body.</summary>
    public class WheelCollider : Collider
    {
        public float radius = 0.5f, suspensionDistance = 0.3f, motorTorque, brakeTorque;
        public bool isGrounded { get; internal set; }
        protected override Vector3 extents => Vector3.one * radius;
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f, height = 2f;
        public Vector3 velocity { get; private set; }
        public bool isGrounded { get; private set; }
        protected override Vector3 extents => new Vector3(radius, Mathf.Max(radius, height / 2), radius);

        /// <summary>Moves, then steps out of what it overlaps and tells its scripts what it touched.</summary>
        public CollisionFlags Move(Vector3 motion)
        {
            // The controller jumps by the whole motion and is only pushed out afterwards, so a
            // thin collider can be passed through, whereas Unity sweeps the capsule along the
            // motion.
            Vector3 start = transform.position;
            transform.position += motion;
            isGrounded = false;
            var touched = new List<Collider>();
            foreach (Collider other in Physics.Solids().Where(c => c != this && c.attachedRigidbody?.gameObject != gameObject && !Physics.Ignored(this, c)))
            {
                Vector3 push = Physics.Separation(bounds, other.bounds);
                if (push == Vector3.zero && !Physics.Touching(bounds, other.bounds)) continue;
                transform.position += push;
                if (push.y > 0 || other.bounds.max.y <= bounds.min.y + 0.01f) isGrounded = true;
                touched.Add(other);
            }
            velocity = (transform.position - start) / Time.deltaTime;
            foreach (Collider c in touched)
                SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = c },
                    SendMessageOptions.DontRequireReceiver);
            // Only Below or None is ever reported; Unity also sets Sides and Above.
            return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
        }
    }

    public class Collider2D : Behaviour { }

    public class ControllerColliderHit
    {
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    /// <summary>
    /// Only the collider is carried; Unity's Collision also holds contact points, impulse and
    /// relative velocity.
    /// </summary>
    public class Collision
    {
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Rigidbody rigidbody => collider.attachedRigidbody;
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        public const int DefaultRaycastLayers = ~4;
        static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        public static void IgnoreCollision(Collider a, Collider b, bool ignore = true)
        {
            if (ignore) { ignored.Add((a, b)); ignored.Add((b, a)); }
            else { ignored.Remove((a, b)); ignored.Remove((b, a)); }
        }
        internal static bool Ignored(Collider a, Collider b) => ignored.Contains((a, b));

        internal static IEnumerable<Collider> All() =>
            Engine.Live().OfType<Collider>().Where(c => c.enabled).ToList();
        internal static IEnumerable<Collider> Solids() => All().Where(c => c.Solid);

        internal static bool Touching(Bounds a, Bounds b)
        {
            var e = new Bounds(a.center, a.size + Vector3.one * 0.02f);
            return e.Intersects(b);
        }

        /// <summary>The smallest move that takes a out of b, or zero when they do not overlap.</summary>
        internal static Vector3 Separation(Bounds a, Bounds b)
        {
            if (!a.Intersects(b)) return Vector3.zero;
            Vector3 best = Vector3.zero;
            float least = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float up = b.max[i] - a.min[i], down = a.max[i] - b.min[i];
                float d = up < down ? up : -down;
                if (Mathf.Abs(d) < least)
                {
                    least = Mathf.Abs(d);
                    best = Vector3.zero;
                    best[i] = d;
                }
            }
            return best;
        }

        /// <summary>
        /// Rays meet the world-aligned bounds box, not the collider's actual shape as in Unity.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = float.MaxValue,
            int layerMask = DefaultRaycastLayers)
        {
            hit = default;
            float nearest = maxDistance;
            bool any = false;
            Vector3 dir = direction.normalized;
            foreach (Collider c in All().Where(c => !(c is WheelCollider) && (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                if (!c.bounds.IntersectRay(origin, dir, out float d, out Vector3 n) || d > nearest) continue;
                nearest = d;
                any = true;
                hit = new RaycastHit { collider = c, distance = d, normal = n, point = origin + dir * d };
            }
            return any;
        }

        static bool Dynamic(Rigidbody r) => r != null && !r.isKinematic;

        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            foreach (var agent in Engine.Live().OfType<AI.NavMeshAgent>().Where(a => a.enabled).ToList()) agent.Step(dt);
            foreach (var wheel in Engine.Live().OfType<WheelCollider>().Where(w => w.enabled).ToList())
            {
                Rigidbody body = wheel.attachedRigidbody;
                Vector3 at = wheel.transform.TransformPoint(wheel.center);
                bool ground = false;
                float reach = wheel.radius + wheel.suspensionDistance;
                foreach (Collider c in Solids().Where(c => c.attachedRigidbody != body))
                    if (c.bounds.IntersectRay(at, Vector3.down, out float d, out _) && d <= reach)
                    {
                        ground = true;
                        if (body != null && d < wheel.radius) body.transform.position += Vector3.up * (wheel.radius - d);
                    }
                wheel.isGrounded = ground;
                if (ground && Dynamic(body))
                {
                    if (body.velocity.y < 0) body.velocity = new Vector3(body.velocity.x, 0, body.velocity.z);
                    body.velocity += body.transform.forward * (wheel.motorTorque / wheel.radius / body.mass * dt);
                }
            }
            var bodies = Engine.Live().OfType<Rigidbody>().Where(Dynamic).ToList();
            foreach (var r in bodies)
            {
                // Gravity is skipped whenever a child wheel is grounded, which Unity does not do;
                // Unity keeps applying gravity and lets the wheel suspension hold the body up.
                if (r.useGravity && !r.GetComponentsInChildren<WheelCollider>().Any(w => w.isGrounded)) r.velocity += gravity * dt;
                r.transform.position += r.velocity * dt;
                float w = r.angularVelocity.magnitude;
                if (w > 1e-6f) r.transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, r.angularVelocity) * r.transform.rotation;
            }
            var all = All().Where(c => !(c is WheelCollider)).ToList();
            foreach (var r in bodies)
                foreach (Collider mine in all.Where(c => c.Solid && c.attachedRigidbody == r))
                    foreach (Collider other in all.Where(c => c.Solid && !Dynamic(c.attachedRigidbody) && !(c is CharacterController) && !Ignored(mine, c)))
                    {
                        Vector3 push = Separation(mine.bounds, other.bounds);
                        if (push == Vector3.zero) continue;
                        r.transform.position += push;
                        Vector3 v = r.velocity;
                        for (int i = 0; i < 3; i++) if (push[i] != 0 && v[i] * push[i] < 0) v[i] = 0;
                        r.velocity = v;
                    }
            Contacts(all);
        }

        static void Contacts(List<Collider> all)
        {
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (ra != null && ra == rb) continue;
                    if (ra == null && rb == null && !(a is CharacterController) && !(b is CharacterController)) continue;
                    if (Ignored(a, b) || !Touching(a.bounds, b.bounds)) continue;
                    now.Add((a, b));
                }
            foreach (var p in now)
                Tell(p, contacts.Contains(p) ? "Stay" : "Enter");
            foreach (var p in contacts.Where(p => !now.Contains(p) && !p.Item1.destroyed && !p.Item2.destroyed).ToList())
                Tell(p, "Exit");
            contacts = now;
        }

        static void Tell((Collider a, Collider b) p, string phase)
        {
            bool trigger = p.a.isTrigger || p.b.isTrigger;
            // Trigger pairs get no Stay message here, while Unity calls OnTriggerStay every
            // physics step the overlap lasts.
            if (trigger && phase == "Stay") return;
            Tell(p.a, p.b, trigger, phase);
            Tell(p.b, p.a, trigger, phase);
        }

        static void Tell(Collider to, Collider other, bool trigger, string phase)
        {
            if (to.destroyed || other.destroyed) return;
            object arg = trigger ? (object)other : new Collision { collider = other };
            var targets = new List<GameObject> { to.gameObject };
            GameObject body = to.attachedRigidbody?.gameObject;
            if (body != null && body != to.gameObject) targets.Add(body);
            Engine.Send(targets, (trigger ? "OnTrigger" : "OnCollision") + phase, arg, SendMessageOptions.DontRequireReceiver);
        }
    }
}
