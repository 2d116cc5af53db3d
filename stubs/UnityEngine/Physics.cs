// Stands in for Unity's physics (Collider, SphereCollider, CapsuleCollider, BoxCollider, Rigidbody, Physics,
// RaycastHit, Collision, ContactPoint, ForceMode): simple shapes, no physics engine.
// Rigidbodies integrate forces, drag and velocity, are pushed out of solid colliders, and each step sends
// collision and trigger enter/stay/exit messages to both sides.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        // The point of the collider nearest to position (position itself when inside).
        public Vector3 ClosestPoint(Vector3 position)
        {
            Vector3 c, h;
            Quaternion q;
            if (Box(out c, out q, out h)) return Physics.BoxClosest(c, q, h, position);
            Vector3 a, b;
            float r;
            Segment(out a, out b, out r);
            Vector3 s = Physics.SegClosest(a, b, position), d = position - s;
            return d.magnitude <= r ? position : s + d.normalized * r;
        }

        internal float MaxScale
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            }
        }

        // Round shapes: a segment with a radius, in world space (a sphere has a == b).
        internal virtual void Segment(out Vector3 a, out Vector3 b, out float r)
        {
            a = b = transform.position;
            r = 0;
        }

        // Boxes: world centre, rotation and half extents; false for round shapes.
        internal virtual bool Box(out Vector3 c, out Quaternion q, out Vector3 h)
        {
            c = h = Vector3.zero;
            q = Quaternion.identity;
            return false;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal override void Segment(out Vector3 a, out Vector3 b, out float r)
        {
            a = b = transform.TransformPoint(center);
            r = radius * MaxScale;
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2;
        public int direction { get; set; } = 1;

        internal override void Segment(out Vector3 a, out Vector3 b, out float r)
        {
            // The capsule's radius grows with the largest of all three scale axes here, while
            // Unity scales it only by the larger of the two axes across the capsule, so a capsule
            // stretched along its own axis gets fatter in this stub than in Unity.
            r = radius * MaxScale;
            Vector3 axis = direction == 0 ? Vector3.right : direction == 2 ? Vector3.forward : Vector3.up;
            Vector3 c = transform.TransformPoint(center), w = transform.TransformDirection(axis);
            Vector3 s = transform.lossyScale;
            float len = Mathf.Abs(direction == 0 ? s.x : direction == 2 ? s.z : s.y) * height;
            float half = Mathf.Max(0, len * 0.5f - r);
            a = c - w * half;
            b = c + w * half;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override bool Box(out Vector3 c, out Quaternion q, out Vector3 h)
        {
            Vector3 s = transform.lossyScale;
            c = transform.TransformPoint(center);
            q = transform.rotation;
            h = new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), Mathf.Abs(size.z * s.z)) * 0.5f;
            return true;
        }
    }

    public class Rigidbody : Component
    {
        // Motion state is not serialized, so a clone starts at rest.
        [NonSerialized] Vector3 v, forces, movePosition;
        [NonSerialized] bool hasMovePosition;
        [NonSerialized] internal Vector3 stepVelocity;

        public Vector3 velocity { get { return v; } set { v = value; } }
        public float mass { get; set; } = 1;
        public float drag { get; set; }
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        // Rotation is left to the scripts; nothing here turns a body.
        public bool freezeRotation { get; set; }

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }

        // Force and Acceleration act over the next step; Impulse and VelocityChange change the velocity now.
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            float m = mass > 0 ? mass : 1;
            switch (mode)
            {
                case ForceMode.Force: forces += force / m; break;
                case ForceMode.Acceleration: forces += force; break;
                case ForceMode.Impulse: v += force / m; break;
                case ForceMode.VelocityChange: v += force; break;
            }
        }

        public void MovePosition(Vector3 position)
        {
            movePosition = position;
            hasMovePosition = true;
        }

        internal void Step(float dt)
        {
            if (hasMovePosition) transform.position = movePosition;
            hasMovePosition = false;
            if (isKinematic)
            {
                forces = Vector3.zero;
                return;
            }
            if (useGravity) v += Physics.gravity * dt;
            v += forces * dt;
            forces = Vector3.zero;
            v *= Mathf.Clamp01(1 - drag * dt);
            stepVelocity = v;
            transform.position += v * dt;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }

        // As in Unity: the rigidbody's transform when there is one, else the collider's.
        public Transform transform
        {
            get
            {
                Rigidbody body = rigidbody;
                return body != null ? body.transform : collider != null ? collider.transform : null;
            }
        }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public Collider thisCollider { get; set; }
        public Collider otherCollider { get; set; }
    }

    // What a receiver learns about the other side of a collision.
    public class Collision
    {
        public Collider collider { get; set; }
        public Rigidbody rigidbody { get; set; }
        public ContactPoint[] contacts { get; set; }
        public Vector3 relativeVelocity { get; set; }
        public Transform transform { get { return rigidbody != null ? rigidbody.transform : collider.transform; } }
        public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
    }

    public static class Physics
    {
        public const int AllLayers = -1;
        public const int DefaultRaycastLayers = ~(1 << 2);
        const float Touch = 0.01f;

        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static readonly bool[,] ignored = new bool[32, 32];
        static Dictionary<Pair, bool> pairs = new Dictionary<Pair, bool>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            ignored[layer1, layer2] = ignored[layer2, layer1] = ignore;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo,
            float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Cast(origin, direction, 0, out hitInfo, maxDistance, layerMask);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Cast(ray.origin, ray.direction, 0, out hitInfo, maxDistance, layerMask);
        }

        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo,
            float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Cast(ray.origin, ray.direction, radius, out hitInfo, maxDistance, layerMask);
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
        {
            List<Collider> found = new List<Collider>();
            foreach (Collider c in Live())
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && (c.ClosestPoint(position) - position).magnitude <= radius)
                    found.Add(c);
            return found.ToArray();
        }

        static List<Collider> Live()
        {
            List<Collider> list = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
                if (c.enabled) list.Add(c);
            return list;
        }

        // A ray (radius 0) or a sphere cast: the nearest shape, inflated by radius, in front of the origin.
        // Shapes that already hold the origin are not hit, as in Unity.
        static bool Cast(Vector3 origin, Vector3 direction, float radius, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            if (direction.sqrMagnitude < 1e-12f) return false;
            Vector3 d = direction.normalized;
            bool any = false;
            float best = maxDistance;
            foreach (Collider c in Live())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float t;
                Vector3 n;
                if (!RayShape(c, origin, d, radius, out t, out n) || t > best) continue;
                best = t;
                any = true;
                hitInfo = new RaycastHit { point = origin + d * t - n * radius, normal = n, distance = t, collider = c };
            }
            return any;
        }

        static bool RayShape(Collider c, Vector3 o, Vector3 d, float inflate, out float t, out Vector3 n)
        {
            t = 0;
            n = Vector3.zero;
            Vector3 bc, bh;
            Quaternion q;
            if (c.Box(out bc, out q, out bh))
            {
                Quaternion inv = Quaternion.Inverse(q);
                // A sphere cast meets the box grown by the radius on every axis, so near edges and
                // corners it can hit square corners where Unity's true sphere sweep would pass the
                // rounded ones.
                Vector3 lo = inv * (o - bc), ld = inv * d, h = bh + new Vector3(inflate, inflate, inflate);
                float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
                int axis = -1;
                for (int i = 0; i < 3; i++)
                {
                    float oi = Get(lo, i), di = Get(ld, i), hi = Get(h, i);
                    if (Mathf.Abs(di) < 1e-9f)
                    {
                        if (Mathf.Abs(oi) > hi) return false;
                        continue;
                    }
                    float t1 = (-hi - oi) / di, t2 = (hi - oi) / di;
                    if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                    if (t1 > tmin) { tmin = t1; axis = i; }
                    tmax = Mathf.Min(tmax, t2);
                }
                if (axis < 0 || tmin > tmax || tmin < 0) return false;
                Vector3 ln = Vector3.zero;
                float sign = Get(ld, axis) > 0 ? -1 : 1;
                if (axis == 0) ln.x = sign; else if (axis == 1) ln.y = sign; else ln.z = sign;
                t = tmin;
                n = q * ln;
                return true;
            }
            Vector3 a, b;
            float r;
            c.Segment(out a, out b, out r);
            r += inflate;
            if ((o - SegClosest(a, b, o)).sqrMagnitude <= r * r) return false;
            float best = float.PositiveInfinity, hit;
            if (RaySphere(o, d, a, r, out hit)) best = Mathf.Min(best, hit);
            if (RaySphere(o, d, b, r, out hit)) best = Mathf.Min(best, hit);
            Vector3 ab = b - a;
            float len = ab.magnitude;
            if (len > 1e-6f)
            {
                Vector3 u = ab / len, m = o - a;
                Vector3 dp = d - u * Vector3.Dot(d, u), mp = m - u * Vector3.Dot(m, u);
                float A = Vector3.Dot(dp, dp), B = 2 * Vector3.Dot(mp, dp), C = Vector3.Dot(mp, mp) - r * r, disc = B * B - 4 * A * C;
                if (A > 1e-12f && disc >= 0)
                {
                    float tc = (-B - Mathf.Sqrt(disc)) / (2 * A), s = Vector3.Dot(m + d * tc, u);
                    if (tc >= 0 && s >= 0 && s <= len) best = Mathf.Min(best, tc);
                }
            }
            if (float.IsPositiveInfinity(best)) return false;
            t = best;
            Vector3 p = o + d * t;
            n = (p - SegClosest(a, b, p)).normalized;
            return true;
        }

        static bool RaySphere(Vector3 o, Vector3 d, Vector3 c, float r, out float t)
        {
            Vector3 m = o - c;
            float b = Vector3.Dot(m, d), cc = Vector3.Dot(m, m) - r * r, disc = b * b - cc;
            t = -b - Mathf.Sqrt(Mathf.Max(0, disc));
            return disc >= 0 && t >= 0;
        }

        static float Get(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }

        internal static Vector3 SegClosest(Vector3 a, Vector3 b, Vector3 p)
        {
            Vector3 ab = b - a;
            float l = ab.sqrMagnitude;
            return l < 1e-12f ? a : a + ab * Mathf.Clamp01(Vector3.Dot(p - a, ab) / l);
        }

        internal static Vector3 BoxClosest(Vector3 c, Quaternion q, Vector3 h, Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(q) * (p - c);
            l = new Vector3(Mathf.Clamp(l.x, -h.x, h.x), Mathf.Clamp(l.y, -h.y, h.y), Mathf.Clamp(l.z, -h.z, h.z));
            return c + q * l;
        }

        // Closest points of segments p1-q1 and p2-q2 (Ericson, Real-Time Collision Detection 5.1.9).
        static void SegSeg(Vector3 p1, Vector3 q1, Vector3 p2, Vector3 q2, out Vector3 c1, out Vector3 c2)
        {
            Vector3 d1 = q1 - p1, d2 = q2 - p2, r = p1 - p2;
            float a = d1.sqrMagnitude, e = d2.sqrMagnitude, f = Vector3.Dot(d2, r), s, t;
            if (a < 1e-12f && e < 1e-12f) { s = t = 0; }
            else if (a < 1e-12f) { s = 0; t = Mathf.Clamp01(f / e); }
            else
            {
                float c = Vector3.Dot(d1, r);
                if (e < 1e-12f) { t = 0; s = Mathf.Clamp01(-c / a); }
                else
                {
                    float b = Vector3.Dot(d1, d2), denom = a * e - b * b;
                    s = denom > 1e-12f ? Mathf.Clamp01((b * f - c * e) / denom) : 0;
                    t = (b * s + f) / e;
                    if (t < 0) { t = 0; s = Mathf.Clamp01(-c / a); }
                    else if (t > 1) { t = 1; s = Mathf.Clamp01((b - c) / a); }
                }
            }
            c1 = p1 + d1 * s;
            c2 = p2 + d2 * t;
        }

        // How deep collider x sits in collider y: normal points from y toward x (the way to push x out),
        // depth > 0 when they overlap, point lies on y's surface.
        static void Penetration(Collider x, Collider y, out Vector3 normal, out float depth, out Vector3 point)
        {
            Vector3 xc, xh, yc, yh, xa, xb, ya, yb;
            Quaternion xq, yq;
            float xr, yr;
            bool xBox = x.Box(out xc, out xq, out xh), yBox = y.Box(out yc, out yq, out yh);
            if (xBox && yBox)
            {
                // Separating axes of both boxes' faces.
                depth = float.PositiveInfinity;
                normal = Vector3.up;
                Vector3[] axes = { xq * Vector3.right, xq * Vector3.up, xq * Vector3.forward, yq * Vector3.right, yq * Vector3.up, yq * Vector3.forward };
                Vector3 delta = xc - yc;
                foreach (Vector3 l in axes)
                {
                    float o = Extent(xq, xh, l) + Extent(yq, yh, l) - Mathf.Abs(Vector3.Dot(delta, l));
                    if (o < depth) { depth = o; normal = Vector3.Dot(delta, l) >= 0 ? l : -l; }
                }
                point = BoxClosest(yc, yq, yh, xc);
                return;
            }
            if (xBox)
            {
                Penetration(y, x, out normal, out depth, out point);
                normal = -normal;
                point = BoxClosest(xc, xq, xh, point);
                return;
            }
            x.Segment(out xa, out xb, out xr);
            if (!yBox)
            {
                y.Segment(out ya, out yb, out yr);
                Vector3 p, q;
                SegSeg(xa, xb, ya, yb, out p, out q);
                Vector3 d = p - q;
                float dist = d.magnitude;
                normal = dist > 1e-6f ? d / dist : Fallback(x, y);
                depth = xr + yr - dist;
                point = q + normal * yr;
                return;
            }
            // Round x against box y: alternate projections between the segment and the box.
            Vector3 sp = SegClosest(xa, xb, yc), bp = sp;
            for (int i = 0; i < 4; i++)
            {
                bp = BoxClosest(yc, yq, yh, sp);
                sp = SegClosest(xa, xb, bp);
            }
            bp = BoxClosest(yc, yq, yh, sp);
            Vector3 diff = sp - bp;
            float dd = diff.magnitude;
            if (dd > 1e-6f)
            {
                normal = diff / dd;
                depth = xr - dd;
                point = bp;
                return;
            }
            // The segment reaches inside the box: leave through the nearest face.
            Vector3 lp = Quaternion.Inverse(yq) * (sp - yc);
            int axis = 0;
            float least = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float gap = Get(yh, i) - Mathf.Abs(Get(lp, i));
                if (gap < least) { least = gap; axis = i; }
            }
            Vector3 ln = Vector3.zero;
            float sign = Get(lp, axis) >= 0 ? 1 : -1;
            if (axis == 0) ln.x = sign; else if (axis == 1) ln.y = sign; else ln.z = sign;
            normal = yq * ln;
            depth = least + xr;
            point = sp + normal * least;
        }

        static float Extent(Quaternion q, Vector3 h, Vector3 l)
        {
            return Mathf.Abs(Vector3.Dot(q * Vector3.right, l)) * h.x + Mathf.Abs(Vector3.Dot(q * Vector3.up, l)) * h.y
                + Mathf.Abs(Vector3.Dot(q * Vector3.forward, l)) * h.z;
        }

        static Vector3 Fallback(Collider x, Collider y)
        {
            Vector3 d = x.transform.position - y.transform.position;
            return d.sqrMagnitude > 1e-12f ? d.normalized : Vector3.up;
        }

        // A rough bounding sphere, to skip far pairs cheaply.
        static void Reach(Collider c, out Vector3 centre, out float r)
        {
            Vector3 h;
            Quaternion q;
            if (c.Box(out centre, out q, out h)) { r = h.magnitude; return; }
            Vector3 a, b;
            c.Segment(out a, out b, out r);
            centre = (a + b) * 0.5f;
            r += (b - a).magnitude * 0.5f;
        }

        static bool Near(Collider x, Collider y, float margin)
        {
            Vector3 xc, yc;
            float xr, yr;
            Reach(x, out xc, out xr);
            Reach(y, out yc, out yr);
            return (xc - yc).magnitude <= xr + yr + margin;
        }

        static bool Ignored(Collider x, Collider y) { return ignored[x.gameObject.layer, y.gameObject.layer]; }

        // One physics step, called by the core's frame loop.
        internal static void Simulate(float dt)
        {
            Rigidbody[] bodies = Object.FindObjectsOfType<Rigidbody>();
            foreach (Rigidbody rb in bodies) rb.Step(dt);

            List<Collider> live = Live();
            Dictionary<Collider, Rigidbody> owner = new Dictionary<Collider, Rigidbody>(ReferenceEqualityComparer.Instance);
            foreach (Collider c in live) owner[c] = c.attachedRigidbody;

            // Push each moving body out of the solid colliders it entered.
            foreach (Collider mine in live)
            {
                Rigidbody rb = owner[mine];
                if (rb == null || rb.isKinematic || mine.isTrigger) continue;
                foreach (Collider other in live)
                {
                    Rigidbody ob = owner[other];
                    if (other.isTrigger || ReferenceEquals(ob, rb) || Ignored(mine, other) || !Near(mine, other, 0)) continue;
                    Vector3 n, p;
                    float depth;
                    Penetration(mine, other, out n, out depth, out p);
                    if (depth <= 0) continue;
                    if (ob != null && !ob.isKinematic) depth *= 0.5f;
                    rb.transform.position += n * depth;
                    float into = Vector3.Dot(rb.velocity, n);
                    if (into >= 0) continue;
                    rb.velocity -= n * into;
                    // Friction, as Unity's default material (0.6): the speed along the surface loses up
                    // to 0.6 times the speed taken into it.
                    rb.velocity -= Vector3.ClampMagnitude(Vector3.ProjectOnPlane(rb.velocity, n), -0.6f * into);
                }
            }

            // Find touching pairs, then send enter/stay/exit.
            Dictionary<Pair, bool> now = new Dictionary<Pair, bool>();
            List<Action> messages = new List<Action>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider x = live[i], y = live[j];
                    Rigidbody xb = owner[x], yb = owner[y];
                    if (xb == null && yb == null || ReferenceEquals(xb, yb) || Ignored(x, y) || !Near(x, y, Touch)) continue;
                    bool trigger = x.isTrigger || y.isTrigger;
                    if (!trigger && (xb == null || xb.isKinematic) && (yb == null || yb.isKinematic)) continue;
                    Vector3 n, p;
                    float depth;
                    Penetration(x, y, out n, out depth, out p);
                    if (depth <= -Touch) continue;
                    Pair key = new Pair(x, y);
                    now[key] = trigger;
                    string stage = pairs.ContainsKey(key) ? "Stay" : "Enter";
                    if (trigger)
                        messages.Add(() => Trigger(key.a, key.b, stage));
                    else
                    {
                        if (!ReferenceEquals(key.a, x)) n = -n;
                        Vector3 normal = n, point = p;
                        messages.Add(() => Collide(key.a, key.b, stage, normal, point));
                    }
                }
            foreach (KeyValuePair<Pair, bool> old in pairs)
            {
                if (now.ContainsKey(old.Key)) continue;
                Pair key = old.Key;
                if (old.Value) messages.Add(() => Trigger(key.a, key.b, "Exit"));
                else messages.Add(() => Collide(key.a, key.b, "Exit", Vector3.zero, Vector3.zero));
            }
            pairs = now;
            foreach (Action send in messages) send();
        }

        static void Trigger(Collider a, Collider b, string stage)
        {
            Send(a, "OnTrigger" + stage, b);
            Send(b, "OnTrigger" + stage, a);
        }

        // normal points from b toward a.
        static void Collide(Collider a, Collider b, string stage, Vector3 normal, Vector3 point)
        {
            // A side that is gone gets nothing; the other side still learns of the exit.
            if (a != null) Send(a, "OnCollision" + stage, Describe(a, b, normal, point));
            if (b != null) Send(b, "OnCollision" + stage, Describe(b, a, -normal, point));
        }

        static Collision Describe(Collider self, Collider other, Vector3 normal, Vector3 point)
        {
            Rigidbody mine = self.attachedRigidbody, theirs = other != null ? other.attachedRigidbody : null;
            Vector3 vm = mine != null ? mine.stepVelocity : Vector3.zero, vo = theirs != null ? theirs.stepVelocity : Vector3.zero;
            ContactPoint contact = new ContactPoint { point = point, normal = normal, thisCollider = self, otherCollider = other };
            // The contacts array always holds exactly one point in this stub, whereas Unity can
            // report several contacts for one collision, such as the corners of a box resting on a
            // floor.
            return new Collision { collider = other, rigidbody = theirs, contacts = new[] { contact }, relativeVelocity = vo - vm };
        }

        // To the collider's object and, if it differs, to its rigidbody's object; nothing for a destroyed side.
        static void Send(Collider c, string message, object arg)
        {
            if (c == null) return;
            GameObject go = c.gameObject;
            go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            Rigidbody rb = c.attachedRigidbody;
            if (rb != null && rb.gameObject != go) rb.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }

        struct Pair : IEquatable<Pair>
        {
            public readonly Collider a, b;
            public Pair(Collider x, Collider y)
            {
                bool swap = x.GetInstanceID() > y.GetInstanceID();
                a = swap ? y : x;
                b = swap ? x : y;
            }
            public bool Equals(Pair o) { return ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b); }
            public override bool Equals(object o) { return o is Pair && Equals((Pair)o); }
            public override int GetHashCode() { return a.GetInstanceID() * 31 + b.GetInstanceID(); }
        }
    }
}
