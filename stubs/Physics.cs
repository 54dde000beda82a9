// Stand-in for the Unity engine (not Unity's code): colliders as plain boxes, raycasts, overlap queries,
// contact messages, a Rigidbody that moves by velocity and gravity, and a CharacterController that stops
// at solid surfaces. No real physics engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
    }

    // an oriented box in world space
    internal struct Box
    {
        public Vector3 c, half;
        public Vector3[] axes;

        public Vector3 ToLocal(Vector3 p)
        {
            Vector3 d = p - c;
            return new Vector3(Vector3.Dot(d, axes[0]), Vector3.Dot(d, axes[1]), Vector3.Dot(d, axes[2]));
        }
        public bool Contains(Vector3 p)
        {
            Vector3 l = ToLocal(p);
            return Math.Abs(l.x) < half.x && Math.Abs(l.y) < half.y && Math.Abs(l.z) < half.z;
        }
        public float SqrDistance(Vector3 p)
        {
            Vector3 l = ToLocal(p), d = new Vector3(Math.Max(0, Math.Abs(l.x) - half.x), Math.Max(0, Math.Abs(l.y) - half.y), Math.Max(0, Math.Abs(l.z) - half.z));
            return d.sqrMagnitude;
        }
        // slab test in the box's own frame; distance along the ray, or -1
        public float Ray(Vector3 origin, Vector3 dir, float max)
        {
            Vector3 o = ToLocal(origin), d = new Vector3(Vector3.Dot(dir, axes[0]), Vector3.Dot(dir, axes[1]), Vector3.Dot(dir, axes[2]));
            float tmin = 0, tmax = max;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f) { if (Math.Abs(o[i]) > half[i]) return -1; continue; }
                float t1 = (-half[i] - o[i]) / d[i], t2 = (half[i] - o[i]) / d[i];
                if (t1 > t2) (t1, t2) = (t2, t1);
                tmin = Math.Max(tmin, t1); tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return -1;
            }
            return tmin;
        }
        // separating axis test; margin > 0 counts boxes that touch, < 0 needs real overlap
        public bool Overlaps(Box b, float margin)
        {
            foreach (var ax in TestAxes(b)) if (Overlap(b, ax) < -margin) return false;
            return true;
        }
        // the shortest shift along a separating axis that takes this box out of b; zero if they don't overlap
        public Vector3 PushOut(Box b)
        {
            Vector3 shift = Vector3.zero;
            float least = float.PositiveInfinity;
            foreach (var ax in TestAxes(b))
            {
                float o = Overlap(b, ax);
                if (o <= 0) return Vector3.zero;
                if (o < least) { least = o; shift = ax * (Vector3.Dot(b.c - c, ax) > 0 ? -o : o); }
            }
            return shift;
        }
        List<Vector3> TestAxes(Box b)
        {
            var tests = new List<Vector3>(axes.Concat(b.axes));
            foreach (var x in axes) foreach (var y in b.axes) { var cr = Vector3.Cross(x, y); if (cr.sqrMagnitude > 1e-8f) tests.Add(cr.normalized); }
            return tests;
        }
        // how far the two boxes' shadows on the axis overlap (negative: the gap between them)
        float Overlap(Box b, Vector3 ax)
        {
            float ra = 0, rb = 0;
            for (int i = 0; i < 3; i++) { ra += half[i] * Math.Abs(Vector3.Dot(axes[i], ax)); rb += b.half[i] * Math.Abs(Vector3.Dot(b.axes[i], ax)); }
            return ra + rb - Math.Abs(Vector3.Dot(b.c - c, ax));
        }
    }

    public class Collider : Component
    {
        internal bool enabledFlag = true;
        public bool enabled { get => enabledFlag; set => enabledFlag = value; }
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        internal virtual Box WorldBox()
        {
            var t = transform;
            Quaternion r = t.rotation;
            Vector3 s = t.lossyScale;
            return new Box { c = t.position, half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2, axes = new[] { r * Vector3.right, r * Vector3.up, r * Vector3.forward } };
        }
        internal bool Live => !destroyed && enabledFlag && gameObject.InScene && gameObject.activeInHierarchy;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;
        internal override Box WorldBox()
        {
            var t = transform;
            Quaternion r = t.rotation;
            Vector3 s = Vector3.Scale(t.lossyScale, size);
            return new Box { c = t.TransformPoint(center), half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2, axes = new[] { r * Vector3.right, r * Vector3.up, r * Vector3.forward } };
        }
    }

    // a sphere taken as its bounding box
    public class SphereCollider : Collider
    {
        public Vector3 center { get; } = Vector3.zero;
        public float radius { get; } = 0.5f;
        internal override Box WorldBox()
        {
            var t = transform;
            Vector3 s = t.lossyScale;
            float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            return new Box { c = t.TransformPoint(center), half = new Vector3(r, r, r), axes = new[] { Vector3.right, Vector3.up, Vector3.forward } };
        }
    }

    public class CharacterController : Collider
    {
        /// <summary>
        /// In this stub, height, radius and center are read-only and stepOffset is a private field,
        /// while Unity's CharacterController lets all four be set.
        /// </summary>
        public float height { get; } = 2f;
        public float radius { get; } = 0.5f;
        public Vector3 center { get; } = Vector3.zero;
        float stepOffset = 0.3f;

        // an upright box of its height and radius
        internal override Box WorldBox() => BoxAt(transform.position);
        Box BoxAt(Vector3 p)
        {
            Vector3 s = transform.lossyScale;
            float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.z)), h = Math.Max(height, 2 * radius) * Math.Abs(s.y) / 2;
            return new Box { c = p + Vector3.Scale(s, center), half = new Vector3(r, h, r), axes = new[] { Vector3.right, Vector3.up, Vector3.forward } };
        }

        /// <summary>
        /// Returns nothing and sends no OnControllerColliderHit, where Unity's Move returns
        /// CollisionFlags and sends that message to the controller's object for each hit while
        /// moving.
        /// </summary>
        public void Move(Vector3 motion)
        {
            Vector3 p = transform.position;
            var solids = Physics.Live().Where(c => !c.isTrigger && !c.transform.IsChildOf(transform) && !transform.IsChildOf(c.transform)).ToList();
            // pushed out of a solid it stands in first, as Unity's controller recovers from an overlap
            foreach (var c in solids) p += BoxAt(p).PushOut(c.WorldBox());
            var ignored = solids.Where(c => BoxAt(p).Overlaps(c.WorldBox(), -1e-3f)).ToList();
            solids = solids.Except(ignored).ToList();
            Vector3 h = new Vector3(motion.x, 0, motion.z);
            if (h.sqrMagnitude > 0)
            {
                Vector3 moved = Sweep(p, h, solids, out bool blocked);
                if (blocked)
                {
                    // step up onto a low edge, as a character climbs a step
                    Vector3 up = Sweep(p, Vector3.up * stepOffset, solids, out _);
                    Vector3 across = Sweep(up, h, solids, out _);
                    Vector3 down = Sweep(across, Vector3.down * (up.y - p.y), solids, out _);
                    if ((down - p).sqrMagnitude > (moved - p).sqrMagnitude + 1e-8f) moved = down;
                }
                p = moved;
            }
            if (motion.y != 0) p = Sweep(p, new Vector3(0, motion.y, 0), solids, out _);
            transform.position = p;
        }

        Vector3 Sweep(Vector3 p, Vector3 d, List<Collider> solids, out bool blocked)
        {
            bool Free(Vector3 q) { var b = BoxAt(q); return !solids.Any(c => b.Overlaps(c.WorldBox(), -1e-4f)); }
            blocked = false;
            if (Free(p + d)) return p + d;
            blocked = true;
            float lo = 0, hi = 1;
            for (int i = 0; i < 14; i++) { float m = (lo + hi) / 2; if (Free(p + d * m)) lo = m; else hi = m; }
            return p + d * lo;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        // a push away from the point, fading to nothing at the radius
        public void AddExplosionForce(float force, Vector3 at, float radius)
        {
            // The velocity change ignores mass and acts as if the body had mass 1, where Unity
            // divides the force by the body's mass and also takes an optional upwardsModifier and
            // force mode.
            if (isKinematic) return;
            Vector3 d = transform.position - at;
            float dist = d.magnitude;
            if (radius > 0 && dist > radius) return;
            float falloff = radius > 0 ? 1 - dist / radius : 1;
            velocity += (dist > 1e-5f ? d / dist : Vector3.up) * force * falloff * Time.fixedDeltaTime;
        }
        internal void Step(float dt)
        {
            if (isKinematic) return;
            if (useGravity) velocity += Physics.gravity * dt;
            transform.position += velocity * dt;
        }
    }

    public class Collision
    {
        internal Collider other;
        public Collider collider => other;
        public GameObject gameObject => other.gameObject;
        public Transform transform => other.transform;
    }

    public struct RaycastHit
    {
        /// <summary>
        /// Only the collider is carried, while Unity's RaycastHit also gives the point, normal and
        /// distance of the hit.
        /// </summary>
        public Collider collider { get; internal set; }
        public Transform transform => collider?.transform;
    }

    public static class Physics
    {
        const int DefaultRaycastLayers = ~4, AllLayers = ~0;
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
        internal const float ContactMargin = 0.02f;
        static Dictionary<(Collider, Collider), bool> touching = new Dictionary<(Collider, Collider), bool>();

        internal static void Reset() { touching.Clear(); gravity = new Vector3(0, -9.81f, 0); }
        internal static List<Collider> Live() =>
            World.ActiveObjects().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.Live).ToList();
        static bool InMask(Collider c, int mask) => (mask & (1 << c.gameObject.layer)) != 0;

        /// <summary>
        /// Empty here, since every query reads the colliders' transforms afresh; Unity uses this
        /// call to push pending Transform changes into its physics scene.
        /// </summary>
        public static void SyncTransforms() { }

        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity);
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) => Raycast(ray.origin, ray.direction, out hit, maxDistance);
        // the nearest enabled collider on an active object (not on the Ignore Raycast layer), triggers included; a
        // collider the ray starts in is not hit
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            Vector3 dir = direction.normalized;
            float best = float.PositiveInfinity;
            foreach (var c in Live())
            {
                if (!InMask(c, DefaultRaycastLayers)) continue;
                Box b = c.WorldBox();
                if (b.Contains(origin)) continue;
                float t = b.Ray(origin, dir, maxDistance);
                if (t >= 0 && t < best) { best = t; hit = new RaycastHit { collider = c }; }
            }
            return hit.collider != null;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius) => OverlapSphere(position, radius, AllLayers);
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) =>
            Live().Where(c => InMask(c, layerMask) && c.WorldBox().SqrDistance(position) <= radius * radius).ToArray();
        public static bool CheckSphere(Vector3 position, float radius, int layerMask) => OverlapSphere(position, radius, layerMask).Length > 0;

        // one physics step: bodies move, then touching pairs get their messages (Exit, then Enter, then Stay)
        internal static void Step(float dt)
        {
            foreach (var rb in World.ActiveObjects().SelectMany(g => g.components.OfType<Rigidbody>()).Where(r => !r.destroyed).ToList()) rb.Step(dt);
            var live = Live();
            // Kinematic bodies and CharacterControllers count as bodies for collision messages
            // here. Unity sends OnCollision messages only when one of the pair has a non-kinematic
            // Rigidbody, so a controller touching a solid wall gets OnCollisionEnter here but not
            // in Unity.
            var bodies = live.Where(c => c is CharacterController || c.attachedRigidbody != null).ToList();
            var now = new Dictionary<(Collider, Collider), bool>();
            var boxes = live.ToDictionary(c => c, c => c.WorldBox());
            foreach (var a in bodies)
                foreach (var b in live)
                {
                    if (a == b || a.gameObject == b.gameObject) continue;
                    var key = a.GetInstanceID() < b.GetInstanceID() || !bodies.Contains(b) ? (a, b) : (b, a);
                    if (now.ContainsKey(key)) continue;
                    if (boxes[a].Overlaps(boxes[b], ContactMargin)) now[key] = a.isTrigger || b.isTrigger;
                }
            var exits = touching.Keys.Where(k => !now.ContainsKey(k)).ToList();
            var enters = now.Keys.Where(k => !touching.ContainsKey(k)).ToList();
            var stays = now.Keys.Where(k => touching.ContainsKey(k)).ToList();
            var before = touching;
            touching = now;
            foreach (var k in exits) if (k.Item1.Live && k.Item2.Live) Message(k, before[k] ? "OnTriggerExit" : "OnCollisionExit", before[k]);
            foreach (var k in enters) Message(k, now[k] ? "OnTriggerEnter" : "OnCollisionEnter", now[k]);
            foreach (var k in stays) Message(k, now[k] ? "OnTriggerStay" : "OnCollisionStay", now[k]);
        }

        static void Message((Collider a, Collider b) k, string name, bool trigger)
        {
            Deliver(k.a, k.b, name, trigger);
            Deliver(k.b, k.a, name, trigger);
        }
        static void Deliver(Collider to, Collider other, string name, bool trigger)
        {
            if (to.destroyed || other.destroyed) return;
            object arg = trigger ? (object)other : new Collision { other = other };
            World.Send(to.gameObject, name, arg, false);
            var rb = to.attachedRigidbody;
            if (rb != null && rb.gameObject != to.gameObject) World.Send(rb.gameObject, name, arg, false);
        }
    }
}
