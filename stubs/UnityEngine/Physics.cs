// Stand-in for the game engine: plain physics. Bodies move by velocity and fall to the ground at
// y = 0; colliders are boxes around their transform; overlaps send trigger and collision messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public float drag;
        public bool useGravity = true;
        public bool isKinematic;

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            switch (mode)
            {
                case ForceMode.Force: velocity += force * (EngineHost.FrameTime / mass); break;
                case ForceMode.Acceleration: velocity += force * EngineHost.FrameTime; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                default: velocity += force; break;
            }
        }

        /// <summary>No spin is simulated: the force acts as if at the centre.</summary>
        public void AddForceAtPosition(Vector3 force, Vector3 at) { AddForce(force); }

        public void MoveRotation(Quaternion rot) { transform.rotation = rot; }

        internal void Integrate(float dt)
        {
            if (isKinematic) return;
            Vector3 p = transform.position;
            bool wasAbove = p.y >= 0;
            if (useGravity && p.y > 0) velocity += Physics.gravity * dt;
            velocity = velocity * Mathf.Clamp01(1 - drag * dt);
            p += velocity * dt;
            if (wasAbove && p.y < 0) { p.y = 0; velocity.y = 0; }
            transform.position = p;
        }
    }

    public struct Bounds
    {
        public Vector3 min, max;
        public Vector3 center { get { return (min + max) / 2; } }
        public bool Intersects(Bounds o)
        {
            return min.x <= o.max.x && max.x >= o.min.x && min.y <= o.max.y && max.y >= o.min.y && min.z <= o.max.z && max.z >= o.min.z;
        }
        public bool Contains(Vector3 p)
        {
            return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
        }
        public Vector3 ClosestPoint(Vector3 p)
        {
            return new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
        }
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;

        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        /// <summary>Half size of the box around the collider, before scale.</summary>
        internal abstract Vector3 HalfExtents { get; }

        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector3 h = Vector3.Scale(HalfExtents, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
                Vector3 c = transform.position + transform.rotation * Vector3.Scale(center, s);
                return new Bounds { min = c - h, max = c + h };
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 HalfExtents { get { return size / 2; } }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override Vector3 HalfExtents { get { return Vector3.one * radius; } }
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;
        internal override Vector3 HalfExtents { get { return new Vector3(radius, Math.Max(radius, height / 2), radius); } }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
        public ContactPoint[] contacts { get; internal set; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class LayerMask
    {
        static readonly string[] s_layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "TouchMask", "Shootable" };

        public static int NameToLayer(string layerName) { return Array.IndexOf(s_layers, layerName); }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames) if (NameToLayer(n) >= 0) mask |= 1 << NameToLayer(n);
            return mask;
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<KeyValuePair<Collider, Collider>> s_contacts = new HashSet<KeyValuePair<Collider, Collider>>();

        static List<Collider> LiveColliders()
        {
            List<Collider> list = new List<Collider>();
            foreach (GameObject go in EngineHost.Objects)
            {
                if (go.activeInHierarchy) list.AddRange(go.m_components.OfType<Collider>().Where(c => c.enabled));
            }
            return list;
        }

        internal static void Clear() { s_contacts.Clear(); }

        /// <summary>One fixed step: move the bodies, then send enter and exit messages for overlaps that began or ended.</summary>
        internal static void Simulate(float dt)
        {
            foreach (GameObject go in EngineHost.Objects.ToList())
            {
                if (!go.activeInHierarchy) continue;
                Rigidbody rb = go.GetComponent<Rigidbody>();
                if (rb != null) rb.Integrate(dt);
            }
            List<Collider> cols = LiveColliders();
            HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < cols.Count; i++)
            {
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((ra == null && rb == null) || (ra != null && ra == rb)) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && (ra == null || ra.isKinematic) && (rb == null || rb.isKinematic)) continue;
                    if (a.bounds.Intersects(b.bounds)) now.Add(new KeyValuePair<Collider, Collider>(a, b));
                }
            }
            foreach (KeyValuePair<Collider, Collider> p in now.Where(p => !s_contacts.Contains(p)).ToList()) Send(p.Key, p.Value, "Enter");
            foreach (KeyValuePair<Collider, Collider> p in s_contacts.Where(p => !now.Contains(p)).ToList())
            {
                if (p.Key && p.Value) Send(p.Key, p.Value, "Exit");
            }
            s_contacts = now;
        }

        static void Send(Collider a, Collider b, string phase)
        {
            if (a.isTrigger || b.isTrigger)
            {
                a.gameObject.SendMessage("OnTrigger" + phase, b);
                b.gameObject.SendMessage("OnTrigger" + phase, a);
                return;
            }
            a.gameObject.SendMessage("OnCollision" + phase, MakeCollision(a, b));
            b.gameObject.SendMessage("OnCollision" + phase, MakeCollision(b, a));
        }

        /// <summary>What self receives: the other collider, and a contact whose normal points from it to self.</summary>
        static Collision MakeCollision(Collider self, Collider other)
        {
            Vector3 c = self.bounds.center, p = other.bounds.ClosestPoint(c);
            Vector3 n = (c - p).normalized;
            if (n == Vector3.zero) n = (c - other.bounds.center).normalized;
            return new Collision { collider = other, contacts = new[] { new ContactPoint { point = p, normal = n } } };
        }

        /// <summary>
        /// The nearest enabled collider on a layer in the mask; colliders that hold the ray's
        /// origin are passed over, as the engine does.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float best = float.MaxValue;
            foreach (Collider c in LiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Bounds b = c.bounds;
                if (b.Contains(ray.origin)) continue;
                float d;
                if (Slab(ray, b, out d) && d <= maxDistance && d < best)
                {
                    best = d;
                    Vector3 point = ray.GetPoint(d);
                    hitInfo = new RaycastHit { point = point, distance = d, collider = c, normal = (point - b.center).normalized };
                }
            }
            return hitInfo.collider != null;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(ray, out hitInfo, maxDistance, ~0);
        }

        static bool Slab(Ray r, Bounds b, out float dist)
        {
            float tmin = 0, tmax = float.MaxValue;
            float[] o = { r.origin.x, r.origin.y, r.origin.z }, d = { r.direction.x, r.direction.y, r.direction.z };
            float[] lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) { dist = 0; return false; }
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                tmin = Math.Max(tmin, Math.Min(t1, t2));
                tmax = Math.Min(tmax, Math.Max(t1, t2));
            }
            dist = tmin;
            return tmin <= tmax;
        }
    }

    /// <summary>Walks straight toward its destination at its speed each frame.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3 m_destination;
        bool m_hasDestination;

        public Vector3 destination { get { return m_destination; } set { m_destination = value; m_hasDestination = true; } }

        internal override void EngineTick(float deltaTime)
        {
            if (enabled && m_hasDestination) transform.position = Vector3.MoveTowards(transform.position, destination, speed * deltaTime);
        }
    }
}
