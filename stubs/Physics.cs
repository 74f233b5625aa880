// Stand-in for Unity's physics: Collider, BoxCollider, Rigidbody, Ray, RaycastHit, Physics.
// Each collider is a box (BoxCollider: center/size; any other collider: a unit box) in its
// transform's space. Raycast hits those boxes; Step (called by the frame loop) reports trigger
// overlaps and mouse/touch presses on colliders. Nothing moves by itself.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        bool m_Enabled = true;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isTrigger { get; set; }

        internal virtual Vector3 BoxCenter { get { return Vector3.zero; } }
        internal virtual Vector3 BoxSize { get { return Vector3.one; } }

        internal Vector3 Scale
        {
            get
            {
                Vector3 s = Vector3.one;
                for (Transform t = transform; t != null; t = t.parent) s = Vector3.Scale(s, t.localScale);
                return s;
            }
        }

        // Ray against the box in the collider's own space; the entry distance along the world ray.
        internal bool Hit(Ray ray, out float distance)
        {
            distance = 0f;
            Vector3 s = Scale;
            if (s.x == 0f || s.y == 0f || s.z == 0f) return false;
            Quaternion inv = Quaternion.Inverse(transform.rotation);
            Vector3 o = inv * (ray.origin - transform.position);
            Vector3 d = inv * ray.direction;
            o = new Vector3(o.x / s.x, o.y / s.y, o.z / s.z);
            d = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
            Vector3 c = BoxCenter, size = BoxSize;
            float[] lo = { c.x - Math.Abs(size.x) / 2f, c.y - Math.Abs(size.y) / 2f, c.z - Math.Abs(size.z) / 2f };
            float[] hi = { c.x + Math.Abs(size.x) / 2f, c.y + Math.Abs(size.y) / 2f, c.z + Math.Abs(size.z) / 2f };
            float[] oo = { o.x, o.y, o.z };
            float[] dd = { d.x, d.y, d.z };
            float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(dd[i]) < 1e-12f)
                {
                    if (oo[i] < lo[i] || oo[i] > hi[i]) return false;
                    continue;
                }
                float t1 = (lo[i] - oo[i]) / dd[i];
                float t2 = (hi[i] - oo[i]) / dd[i];
                if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                if (t1 > tMin) tMin = t1;
                if (t2 < tMax) tMax = t2;
                if (tMin > tMax) return false;
            }
            // A ray that starts inside the box does not hit it (as in Unity).
            if (tMin < 0f) return false;
            distance = tMin;
            return true;
        }

        // The world-aligned box around the collider's box.
        internal void WorldBox(out Vector3 min, out Vector3 max)
        {
            Vector3 s = Scale, c = BoxCenter, half = BoxSize * 0.5f;
            Quaternion r = transform.rotation;
            Vector3 p = transform.position;
            min = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);
            max = -min;
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = new Vector3(
                    c.x + ((i & 1) == 0 ? -half.x : half.x),
                    c.y + ((i & 2) == 0 ? -half.y : half.y),
                    c.z + ((i & 4) == 0 ? -half.z : half.z));
                Vector3 w = p + r * Vector3.Scale(s, corner);
                min = new Vector3(Math.Min(min.x, w.x), Math.Min(min.y, w.y), Math.Min(min.z, w.z));
                max = new Vector3(Math.Max(max.x, w.x), Math.Max(max.y, w.y), Math.Max(max.z, w.z));
            }
        }

        internal Rigidbody AttachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override Vector3 BoxCenter { get { return center; } }
        internal override Vector3 BoxSize { get { return size; } }
    }

    public class Rigidbody : Component
    {
        public bool useGravity { get; set; } = true;
        public bool freezeRotation { get; set; }
    }

    public struct Ray
    {
        Vector3 m_Origin;
        Vector3 m_Direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            m_Origin = origin;
            m_Direction = direction.normalized;
        }

        public Vector3 origin { get { return m_Origin; } }
        public Vector3 direction { get { return m_Direction; } }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        // Pairs of colliders overlapping as of the last Step.
        static readonly HashSet<(Collider, Collider)> s_Overlaps = new HashSet<(Collider, Collider)>();
        static Collider s_MouseDownOn;

        static List<Collider> ActiveColliders()
        {
            var list = new List<Collider>();
            foreach (Collider c in Live<Collider>())
                if (c.enabled) list.Add(c);
            return list;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            float best = float.PositiveInfinity;
            foreach (Collider c in ActiveColliders())
            {
                float d;
                if (c.Hit(ray, out d) && d <= best)
                {
                    best = d;
                    found = true;
                    hitInfo = new RaycastHit { collider = c };
                }
            }
            return found;
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 aMin, aMax, bMin, bMax;
            a.WorldBox(out aMin, out aMax);
            b.WorldBox(out bMin, out bMax);
            return aMin.x <= bMax.x && bMin.x <= aMax.x
                && aMin.y <= bMax.y && bMin.y <= aMax.y
                && aMin.z <= bMax.z && bMin.z <= aMax.z;
        }

        // Called by the frame loop once per frame.
        internal static void Step()
        {
            List<Collider> colliders = ActiveColliders();
            var rigidbodies = new Dictionary<Collider, Rigidbody>();
            foreach (Collider c in colliders) rigidbodies[c] = c.AttachedRigidbody;

            var now = new HashSet<(Collider, Collider)>();
            var entered = new List<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = rigidbodies[a], rb = rigidbodies[b];
                    if (!a.isTrigger && !b.isTrigger) continue;
                    if (ra == null && rb == null) continue;
                    if (ra != null && ReferenceEquals(ra, rb)) continue;
                    if (!Overlap(a, b)) continue;
                    var key = (a, b);
                    if (!s_Overlaps.Contains(key) && s_Overlaps.Contains((b, a))) key = (b, a);
                    now.Add(key);
                    if (!s_Overlaps.Contains(key)) entered.Add(key);
                }
            }
            // Pairs that stop overlapping are dropped without OnTriggerExit, which Unity would
            // send.
            s_Overlaps.Clear();
            foreach (var p in now) s_Overlaps.Add(p);

            foreach (var (a, b) in entered)
            {
                if (a != null && b != null) a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
                if (a != null && b != null) b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
            }

            // OnMouseDown on the collider under the pointer; OnMouseUp on the same one at release.
            if (Input.GetMouseButtonDown(0))
            {
                s_MouseDownOn = null;
                Camera cam = Camera.main;
                RaycastHit hit;
                if (cam != null && Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit))
                {
                    s_MouseDownOn = hit.collider;
                    hit.collider.gameObject.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
                }
            }
            // Only OnMouseDown and OnMouseUp are sent. Unity also sends OnMouseUpAsButton,
            // OnMouseDrag, OnMouseEnter, OnMouseOver and OnMouseExit.
            if (Input.GetMouseButtonUp(0))
            {
                Collider pressed = s_MouseDownOn;
                s_MouseDownOn = null;
                if (pressed != null && pressed.gameObject.activeInHierarchy)
                    pressed.gameObject.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
            }
        }

        // Components of type T on active objects of the running scene (not prefab assets).
        internal static T[] Live<T>() where T : Component
        {
            return Object.FindObjectsOfType<T>();
        }
    }
}
