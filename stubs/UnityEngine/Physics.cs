// Stand-in for Unity's physics: axis-aligned box colliders (size x scale, the box of a rotated object is its bounding box),
// rigidbodies (velocity, gravity, forces, isKinematic), the layer matrix, raycasts, and the trigger and collision
// messages (Enter/Stay/Exit) sent when a rigidbody's box meets another. A non-kinematic body is pushed out of what it hits.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 min, max;
        public Bounds(Vector3 center, Vector3 size) { min = center - size / 2; max = center + size / 2; }
        public Vector3 center => (min + max) / 2;
        public Vector3 size => max - min;
        public bool Contains(Vector3 p) => p.x > min.x && p.x < max.x && p.y > min.y && p.y < max.y && p.z > min.z && p.z < max.z;
        internal bool Overlap(Bounds b, float tolerance) =>
            min.x - tolerance < b.max.x && b.min.x - tolerance < max.x &&
            min.y - tolerance < b.max.y && b.min.y - tolerance < max.y &&
            min.z - tolerance < b.max.z && b.min.z - tolerance < max.z;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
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
        internal virtual Bounds LocalBox => new Bounds(Vector3.zero, Vector3.one);
        public Bounds bounds
        {
            get
            {
                Bounds l = LocalBox;
                Vector3 lo = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), hi = -lo;
                for (int i = 0; i < 8; i++)
                {
                    Vector3 p = transform.TransformPoint(new Vector3((i & 1) == 0 ? l.min.x : l.max.x, (i & 2) == 0 ? l.min.y : l.max.y, (i & 4) == 0 ? l.min.z : l.max.z));
                    lo = Vector3.Min(lo, p); hi = Vector3.Max(hi, p);
                }
                return new Bounds { min = lo, max = hi };
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Bounds LocalBox => new Bounds(center, size);
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public bool useGravity = true;
        public float mass = 1f;
        public float drag;
        public bool detectCollisions = true;
        public void AddRelativeForce(Vector3 force) { if (!isKinematic) velocity += transform.TransformDirection(force) / mass * Time.fixedDeltaTime; }
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Vector3 normal;
        public Collider thisCollider;
        public Collider otherCollider;
    }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts;
        public Vector3 relativeVelocity;
        public GameObject gameObject => collider.gameObject;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        public const int IgnoreRaycastLayer = 4;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        static readonly HashSet<int> ignoredLayers = new HashSet<int>();
        class Contact { public bool trigger; public Vector3 normal; }
        static Dictionary<(Collider, Collider), Contact> contacts = new Dictionary<(Collider, Collider), Contact>();
        static readonly Dictionary<Collider, Bounds> previous = new Dictionary<Collider, Bounds>();

        static int LayerKey(int a, int b) => Math.Min(a, b) * 32 + Math.Max(a, b);
        public static void IgnoreLayerCollision(int a, int b, bool ignore)
        {
            if (ignore) ignoredLayers.Add(LayerKey(a, b)); else ignoredLayers.Remove(LayerKey(a, b));
        }
        public static bool GetIgnoreLayerCollision(int a, int b) => ignoredLayers.Contains(LayerKey(a, b));
        public static void ResetForTests() { ignoredLayers.Clear(); contacts.Clear(); previous.Clear(); }

        static IEnumerable<Collider> Live() =>
            EngineLoop.Scene.Where(g => g.activeInHierarchy && !g.destroyed)
                .SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed);

        public static bool Raycast(Ray ray, out RaycastHit hit, float distance) => Raycast(ray.origin, ray.direction, out hit, distance, DefaultRaycastLayers);
        public static bool Raycast(Vector3 origin, Vector3 direction, float distance) => Raycast(origin, direction, out _, distance, DefaultRaycastLayers);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
        {
            hit = default;
            Vector3 d = direction.normalized;
            float best = distance;
            bool found = false;
            foreach (var c in Live())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Bounds b = c.bounds;
                if (b.Contains(origin)) continue;
                float tmin = 0f, tmax = best;
                int axis = -1;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    if (Math.Abs(d[i]) < 1e-8f) { miss = origin[i] < b.min[i] || origin[i] > b.max[i]; continue; }
                    float t1 = (b.min[i] - origin[i]) / d[i], t2 = (b.max[i] - origin[i]) / d[i];
                    if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                    if (t1 > tmin) { tmin = t1; axis = i; }
                    tmax = Math.Min(tmax, t2);
                    miss = tmin > tmax;
                }
                if (miss || axis < 0 || tmin > best) continue;
                best = tmin;
                found = true;
                Vector3 n = Vector3.zero;
                n[axis] = -Math.Sign(d[axis]);
                hit = new RaycastHit { collider = c, distance = tmin, point = origin + d * tmin, normal = n };
            }
            return found;
        }

        internal static void Simulate(float dt)
        {
            foreach (var r in EngineLoop.Scene.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody>()).Where(r => r != null && !r.isKinematic).ToList())
            {
                if (r.useGravity) r.velocity += gravity * dt;
                if (r.drag > 0) r.velocity *= Math.Max(0f, 1f - r.drag * dt);
                r.transform.position += r.velocity * dt;
            }
            var live = Live().ToList();
            var now = new Dictionary<(Collider, Collider), Contact>();
            var movers = live.Where(c => c.attachedRigidbody != null).ToList();
            var boxes = live.ToDictionary(c => c, c => c.bounds);
            foreach (var a in movers)
                foreach (var b in live)
                {
                    if (a == b || (b.attachedRigidbody != null && b.attachedRigidbody == a.attachedRigidbody)) continue;
                    var key = a.GetInstanceID() < b.GetInstanceID() || b.attachedRigidbody == null ? (a, b) : (b, a);
                    if (now.ContainsKey(key)) continue;
                    if (GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer)) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    bool dynamic = Dynamic(a) || Dynamic(b);
                    if (!trigger && !dynamic) continue;
                    // Overlap is tested on world-aligned bounding boxes, so a rotated box collides
                    // as its larger enclosing box, unlike Unity, where a box collider turns with
                    // its object.
                    if (!boxes[a].Overlap(boxes[b], trigger ? 0f : 0.01f)) continue;
                    contacts.TryGetValue(key, out var old);
                    now[key] = old ?? new Contact { trigger = trigger, normal = trigger ? Vector3.zero : Normal(key.Item1, key.Item2, boxes) };
                    if (!trigger) PushOut(key.Item1, key.Item2, now[key].normal, boxes);
                }
            var before = contacts;
            contacts = now;
            foreach (var pair in now)
                Report(pair.Key, pair.Value, before.ContainsKey(pair.Key) ? "Stay" : "Enter");
            foreach (var pair in before.Where(p => !now.ContainsKey(p.Key) && !p.Key.Item1.destroyed && !p.Key.Item2.destroyed))
                Report(pair.Key, pair.Value, "Exit");
            previous.Clear();
            foreach (var c in live) previous[c] = c.bounds;
        }
        static bool Dynamic(Collider c) => c.attachedRigidbody != null && !c.attachedRigidbody.isKinematic && c.attachedRigidbody.detectCollisions;

        // The normal on the first collider, pointing away from the second, across the face it came through.
        static Vector3 Normal(Collider a, Collider b, Dictionary<Collider, Bounds> boxes)
        {
            Bounds ba = boxes[a], bb = boxes[b];
            int axis = -1;
            float least = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                bool wasApart = previous.TryGetValue(a, out var pa) && previous.TryGetValue(b, out var pb) && (pa.max[i] <= pb.min[i] || pb.max[i] <= pa.min[i]);
                float depth = Math.Min(ba.max[i] - bb.min[i], bb.max[i] - ba.min[i]) - (wasApart ? 1e6f : 0f);
                if (depth < least) { least = depth; axis = i; }
            }
            Vector3 n = Vector3.zero;
            n[axis] = ba.center[axis] >= bb.center[axis] ? 1f : -1f;
            return n;
        }
        static void PushOut(Collider a, Collider b, Vector3 n, Dictionary<Collider, Bounds> boxes)
        {
            int axis = n.x != 0 ? 0 : n.y != 0 ? 1 : 2;
            float depth = Math.Min(boxes[a].max[axis] - boxes[b].min[axis], boxes[b].max[axis] - boxes[a].min[axis]);
            if (depth <= 0) return;
            Rigidbody mover = Dynamic(a) ? a.attachedRigidbody : b.attachedRigidbody;
            Vector3 away = mover == a.attachedRigidbody ? n : -n;
            mover.transform.position += away * depth;
            if (Vector3.Dot(mover.velocity, away) < 0) mover.velocity -= away * Vector3.Dot(mover.velocity, away);
            boxes[a] = a.bounds;
            boxes[b] = b.bounds;
        }
        static void Report((Collider, Collider) pair, Contact c, string phase)
        {
            var (a, b) = pair;
            if (c.trigger)
            {
                Deliver(a, "OnTrigger" + phase, b);
                Deliver(b, "OnTrigger" + phase, a);
            }
            else
            {
                Vector3 rel = (a.attachedRigidbody?.velocity ?? Vector3.zero) - (b.attachedRigidbody?.velocity ?? Vector3.zero);
                // The contact point is the object's transform position, not a point where the two
                // boxes touch as in Unity, and the normal is always along one world axis.
                Deliver(a, "OnCollision" + phase, new Collision { collider = b, relativeVelocity = rel, contacts = new[] { new ContactPoint { normal = c.normal, thisCollider = a, otherCollider = b, point = a.transform.position } } });
                Deliver(b, "OnCollision" + phase, new Collision { collider = a, relativeVelocity = -rel, contacts = new[] { new ContactPoint { normal = -c.normal, thisCollider = b, otherCollider = a, point = b.transform.position } } });
            }
        }
        static void Deliver(Collider to, string message, object arg)
        {
            if (to.destroyed) return;
            EngineLoop.Send(to.gameObject, message, arg, true, SendMessageOptions.DontRequireReceiver);
            var r = to.attachedRigidbody;
            if (r != null && r.gameObject != to.gameObject) EngineLoop.Send(r.gameObject, message, arg, true, SendMessageOptions.DontRequireReceiver);
        }
    }
}
