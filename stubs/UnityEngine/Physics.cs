// Stand-in for Unity (UnityEngine.Physics, Collider, BoxCollider, SphereCollider, MeshCollider, Rigidbody):
// no physics engine; each frame overlapping collider bounds give trigger messages, and rays are tested against the same bounds.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, two non-trigger colliders get no OnCollision messages, and trigger overlap is
    /// judged by world-aligned bounding boxes rather than by the colliders' shapes.
    /// </summary>
    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;
        public static bool queriesHitTriggers = true;

        static HashSet<(Collider, Collider)> s_touching = new HashSet<(Collider, Collider)>();

        // Trigger messages for every pair of overlapping colliders where one is a trigger and one has a Rigidbody, as in Unity.
        internal static void Step()
        {
            List<Collider> live = new List<Collider>();
            Engine.colliders.RemoveAll(c => c.destroyed);
            foreach (Collider c in Engine.colliders) if (c.IsLive) { c.cachedBounds = c.bounds; live.Add(c); }
            live.Sort((a, b) => a.cachedBounds.min.x.CompareTo(b.cachedBounds.min.x));

            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
            {
                Collider a = live[i];
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider b = live[j];
                    if (b.cachedBounds.min.x > a.cachedBounds.max.x) break;
                    if (!a.isTrigger && !b.isTrigger) continue;
                    if (a.attachedRigidbody == null && b.attachedRigidbody == null) continue;
                    if (a.attachedRigidbody != null && a.attachedRigidbody == b.attachedRigidbody) continue;
                    if (!a.cachedBounds.Intersects(b.cachedBounds)) continue;
                    now.Add(a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a));
                }
            }
            foreach (var pair in now)
            {
                string msg = s_touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter";
                Deliver(pair.Item1, pair.Item2, msg);
                Deliver(pair.Item2, pair.Item1, msg);
            }
            foreach (var pair in s_touching)
                if (!now.Contains(pair) && pair.Item1.IsLive && pair.Item2.IsLive)
                {
                    Deliver(pair.Item1, pair.Item2, "OnTriggerExit");
                    Deliver(pair.Item2, pair.Item1, "OnTriggerExit");
                }
            s_touching = now;
        }

        static void Deliver(Collider to, Collider other, string msg)
        {
            if (!to.IsLive) return;
            Messages.Send(to.gameObject, msg, other);
            Rigidbody rb = to.attachedRigidbody;
            if (rb != null && rb.gameObject != to.gameObject) Messages.Send(rb.gameObject, msg, other);
        }

        internal static void Reset() { s_touching.Clear(); }

        static bool Hits(Collider c, Ray ray, float maxDistance, int layerMask, out RaycastHit hit)
        {
            hit = new RaycastHit();
            if (!c.IsLive || ((1 << c.gameObject.layer) & layerMask) == 0 || (c.isTrigger && !queriesHitTriggers)) return false;
            float d;
            if (!c.IntersectRay(ray, out d) || d > maxDistance) return false;
            hit.point = ray.GetPoint(d);
            hit.distance = d;
            hit.collider = c;
            // The normal is just the reversed ray direction here, not the surface normal Unity
            // reports.
            hit.normal = -ray.direction;
            return true;
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in Engine.colliders.ToArray())
            {
                RaycastHit h;
                if (Hits(c, ray, maxDistance, layerMask, out h)) hits.Add(h);
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return RaycastAll(new Ray(origin, direction), maxDistance, layerMask); }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask);
            hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
            return hits.Length > 0;
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask); }
    }

    /// <summary>
    /// Unlike Unity's RaycastHit, this one has only these four fields, with no transform or
    /// rigidbody.
    /// </summary>
    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;
    }

    public struct LayerMask
    {
        public int value;
        /// <summary>
        /// Unity's LayerMask also converts back to int implicitly and has GetMask and LayerToName;
        /// this stub has only this int-to-LayerMask conversion and NameToLayer.
        /// </summary>
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
        // The layer names of the project's settings (ProjectSettings/TagManager.asset beside Assets/, one "  - name" a line
        // under "layers:", from layer 0).
        static string[] s_layers;
        public static int NameToLayer(string layerName)
        {
            if (s_layers == null)
            {
                string file = System.IO.Path.Combine(Application.dataPath, "..", "ProjectSettings", "TagManager.asset");
                List<string> names = new List<string>();
                bool inLayers = false;
                foreach (string line in System.IO.File.ReadAllLines(file))
                {
                    string t = line.Trim();
                    if (t.EndsWith(":")) inLayers = t == "layers:";
                    else if (inLayers && t.StartsWith("-")) names.Add(t.Substring(1).Trim());
                }
                s_layers = names.ToArray();
            }
            return layerName == "" ? -1 : Array.IndexOf(s_layers, layerName);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal Bounds cachedBounds;

        internal bool IsLive { get { return !destroyed && enabled && gameObject.activeInHierarchy; } }
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        // The world box of a local box (center, size), turned and scaled with the transform.
        protected Bounds WorldBox(Vector3 center, Vector3 size)
        {
            Matrix4x4 m = transform.localToWorldMatrix;
            Bounds b = new Bounds(m.MultiplyPoint3x4(center), Vector3.zero);
            Vector3 e = size * 0.5f;
            for (int i = 0; i < 8; i++)
                b.Encapsulate(m.MultiplyPoint3x4(center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
            return b;
        }

        /// <summary>
        /// Box and mesh colliders are hit wherever the ray crosses their world-aligned bounds, so a
        /// turned box can be hit outside its faces, unlike Unity, which tests the real shape.
        /// </summary>
        internal virtual bool IntersectRay(Ray ray, out float distance) { return bounds.IntersectRay(ray, out distance); }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
        public override Bounds bounds { get { return WorldBox(center, size); } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); } }
        public override Bounds bounds { get { float r = WorldRadius; return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * r)); } }
        internal override bool IntersectRay(Ray ray, out float distance)
        {
            Vector3 oc = ray.origin - transform.TransformPoint(center);
            float r = WorldRadius, b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - r * r, disc = b * b - c;
            distance = 0f;
            if (disc < 0f) return false;
            float sq = Mathf.Sqrt(disc);
            distance = -b - sq < 0f ? -b + sq : -b - sq;
            if (distance < 0f) return false;
            // A ray that starts inside the sphere hits it at distance 0 in this stub, while Unity
            // does not report a collider that contains the ray's origin.
            if (c <= 0f) distance = 0f;
            return true;
        }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
        public override Bounds bounds { get { return sharedMesh != null ? WorldBox(sharedMesh.bounds.center, sharedMesh.bounds.size) : base.bounds; } }
    }

    /// <summary>
    /// Unlike Unity's, this Rigidbody has no velocity, mass or AddForce.
    /// </summary>
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
    }
}
