// Stand-in for Unity's physics queries and contact messages (Physics, Physics2D, RaycastHit, Collision, LayerMask): plain overlap tests, and a plain contact response: a non-kinematic Rigidbody that overlaps a non-trigger collider is moved out of it and bounces back (elastic) along the axis of contact.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public struct LayerMask
    {
        public int value { get; set; }
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; set; }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public ContactPoint[] contacts { get; internal set; }
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~4;

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            // Only the collider under the origin point is found; direction and distance are
            // ignored, unlike Unity, which casts along the ray.
            Collider2D c = Physics.Top<Collider2D>(origin, layerMask);
            return new RaycastHit2D { collider = c };
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4;
        static readonly HashSet<(Component, Component)> touching = new HashSet<(Component, Component)>();

        public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            // As in Physics2D, the ray's direction and maxDistance are ignored and only the origin
            // point is tested.
            Collider c = Top<Collider>(ray.origin, layerMask);
            hit = new RaycastHit { collider = c };
            return c != null;
        }

        static bool Live(Component c)
        {
            return c != null && c.gameObject.activeInHierarchy && (c is Collider c3 ? c3.enabled : ((Collider2D)c).enabled);
        }

        internal static T Top<T>(Vector2 p, int layerMask) where T : Component
        {
            T best = null;
            foreach (T c in EngineLoop.All<T>())
            {
                if (!Live(c) || ((1 << c.gameObject.layer) & layerMask) == 0 || !Shape.Contains(c, p)) continue;
                if (best == null || c.transform.position.z <= best.transform.position.z) best = c;
            }
            return best;
        }

        internal static GameObject PickAt(Vector2 p)
        {
            Component a = Top<Collider2D>(p, DefaultRaycastLayers), b = Top<Collider>(p, DefaultRaycastLayers);
            if (a == null) return b == null ? null : b.gameObject;
            if (b == null) return a.gameObject;
            return b.transform.position.z < a.transform.position.z ? b.gameObject : a.gameObject;
        }

        static bool HasBody(Component c, HashSet<Transform> bodies)
        {
            for (Transform t = c.transform; t != null; t = t.parent) if (bodies.Contains(t)) return true;
            return false;
        }

        internal static void Step()
        {
            var now = new HashSet<(Component, Component)>();
            Collect<Collider, Rigidbody>(now);
            Collect<Collider2D, Rigidbody2D>(now);
            foreach (var pair in now)
            {
                bool isNew = !touching.Contains(pair);
                if (IsTrigger(pair.Item1) || IsTrigger(pair.Item2)) Send(pair, isNew ? "Enter" : "Stay", true);
                else
                {
                    Bounce(pair.Item1, pair.Item2);
                    Bounce(pair.Item2, pair.Item1);
                    // Solid contacts send only Enter, never Stay, while Unity also sends
                    // OnCollisionStay on each physics step the contact lasts.
                    if (isNew) Send(pair, "Enter", false);
                }
            }
            foreach (var pair in touching)
                if (!now.Contains(pair) && pair.Item1 != null && pair.Item2 != null)
                    Send(pair, "Exit", IsTrigger(pair.Item1) || IsTrigger(pair.Item2));
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Collect<TC, TB>(HashSet<(Component, Component)> now) where TC : Component where TB : Component
        {
            var bodies = new HashSet<Transform>();
            foreach (TB rb in EngineLoop.All<TB>()) if (rb.gameObject.activeInHierarchy) bodies.Add(rb.transform);
            var live = new List<Component>();
            foreach (TC c in EngineLoop.All<TC>()) if (Live(c)) live.Add(c);
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Component a = live[i], b = live[j];
                    if (a.gameObject == b.gameObject) continue;
                    if (!(IsTrigger(a) || IsTrigger(b) || HasBody(a, bodies) || HasBody(b, bodies))) continue;
                    if (!Shape.Overlap(a, b)) continue;
                    now.Add(RuntimeHelpers.GetHashCode(a) <= RuntimeHelpers.GetHashCode(b) ? (a, b) : (b, a));
                }
        }

        static void Bounce(Component self, Component other)
        {
            foreach (Rigidbody body in self.GetComponents<Rigidbody>())
            {
                if (body.isKinematic) continue;
                // Boxes part on the axis of least overlap, a circle along the line from the contact point to its centre; the bounce is taken against the other body's velocity.
                Vector2 c = Shape.Center(self), o = Shape.Center(other), d = c - o, gap = Shape.Half(self) + Shape.Half(other);
                gap = new Vector2(gap.x - Mathf.Abs(d.x), gap.y - Mathf.Abs(d.y));
                Vector3 n = gap.x < gap.y ? new Vector3(d.x < 0 ? -1 : 1, 0, 0) : new Vector3(0, d.y < 0 ? -1 : 1, 0);
                float depth = Mathf.Min(gap.x, gap.y), r = Shape.Radius(self) > 0 ? Shape.Radius(self) : Shape.Radius(other);
                Vector2 e = Shape.Radius(self) > 0 ? c - Shape.Closest(other, c) : Shape.Closest(self, o) - o;
                if (r > 0 && e.sqrMagnitude > 1e-10f)
                {
                    n = e.normalized;
                    depth = r - e.magnitude;
                }
                body.transform.position += n * depth;
                Vector3 v = body.velocity;
                foreach (Rigidbody moving in other.GetComponents<Rigidbody>()) v -= moving.velocity;
                float into = v.x * n.x + v.y * n.y;
                if (into < 0) body.velocity -= n * (2 * into);
            }
        }

        static bool IsTrigger(Component c) { return c is Collider c3 ? c3.isTrigger : ((Collider2D)c).isTrigger; }

        static void Send((Component, Component) pair, string phase, bool trigger)
        {
            Component a = pair.Item1, b = pair.Item2;
            bool is2D = a is Collider2D;
            string method = (trigger ? "OnTrigger" : "OnCollision") + phase + (is2D ? "2D" : "");
            EngineLoop.SendMessage(a.gameObject, method, trigger ? b : Contact(a, b));
            if (a != null && b != null) EngineLoop.SendMessage(b.gameObject, method, trigger ? a : Contact(b, a));
        }

        static object Contact(Component self, Component other)
        {
            // 2D collision messages get null here; Unity passes a Collision2D.
            if (other is Collider2D) return null;
            Vector2 p = (Shape.Closest(other, Shape.Center(self)) + Shape.Closest(self, Shape.Center(other))) * 0.5f;
            return new Collision { collider = (Collider)other, contacts = new[] { new ContactPoint { point = new Vector3(p.x, p.y, other.transform.position.z) } } };
        }

        internal static void Reset() { touching.Clear(); }
    }
}
