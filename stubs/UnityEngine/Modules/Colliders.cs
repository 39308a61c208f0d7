// Stand-in for Unity's colliders and rigidbodies (2D and 3D): boxes and circles in x-y; velocity moves the object each fixed step.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
    }

    public class Collider2D : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public bool OverlapPoint(Vector2 point) { return Shape.Contains(this, point); }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }

        public void AddForce(Vector3 force) { velocity += force * Time.fixedDeltaTime; }

        internal override void EngineFixedStep()
        {
            // The body moves only by its velocity, with no gravity or collision response, and it
            // moves even when isKinematic is set, whereas a Unity Rigidbody uses gravity by
            // default and a kinematic one is not moved by velocity.
            transform.position += velocity * Time.fixedDeltaTime;
        }
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic { get; set; }
    }

    static class Shape
    {
        static Vector2 Scale(Component c) { Vector3 s = c.transform.lossyScale; return new Vector2(Mathf.Abs(s.x), Mathf.Abs(s.y)); }

        internal static Vector2 Center(Component c) { return c.transform.position; }

        internal static float Radius(Component c)
        {
            Vector2 s = Scale(c);
            if (c is SphereCollider sp) return sp.radius * Mathf.Max(s.x, s.y);
            return 0;
        }

        internal static Vector2 Half(Component c)
        {
            Vector2 s = Scale(c);
            if (c is BoxCollider b) return new Vector2(b.size.x * s.x / 2, b.size.y * s.y / 2);
            if (c is BoxCollider2D b2) return new Vector2(b2.size.x * s.x / 2, b2.size.y * s.y / 2);
            float r = Radius(c);
            return new Vector2(r, r);
        }

        internal static Vector2 Closest(Component c, Vector2 p)
        {
            Vector2 m = Center(c), h = Half(c);
            float r = Radius(c);
            if (r > 0)
            {
                Vector2 d = p - m;
                return d.magnitude <= r ? p : m + d.normalized * r;
            }
            return new Vector2(Mathf.Clamp(p.x, m.x - h.x, m.x + h.x), Mathf.Clamp(p.y, m.y - h.y, m.y + h.y));
        }

        internal static bool Contains(Component c, Vector2 p) { return (Closest(c, p) - p).sqrMagnitude < 1e-10f; }

        internal static bool Overlap(Component a, Component b)
        {
            float ra = Radius(a), rb = Radius(b);
            Vector2 ca = Center(a), cb = Center(b);
            if (ra > 0 && rb > 0) return (ca - cb).magnitude <= ra + rb;
            if (ra > 0) return (Closest(b, ca) - ca).magnitude <= ra;
            if (rb > 0) return (Closest(a, cb) - cb).magnitude <= rb;
            Vector2 ha = Half(a), hb = Half(b);
            return Mathf.Abs(ca.x - cb.x) <= ha.x + hb.x && Mathf.Abs(ca.y - cb.y) <= ha.y + hb.y;
        }
    }
}
