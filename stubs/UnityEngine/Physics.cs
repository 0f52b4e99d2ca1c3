// Stand-in for the Unity engine (colliders and physics queries). Every collider is taken as a sphere.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;

        internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
        internal virtual float LocalRadius { get { return 0.5f; } }

        // World-space sphere: the local centre through the transform, the radius times the largest scale.
        internal void GetSphere(out Vector3 centre, out float radius)
        {
            Vector3 s = transform.lossyScale;
            float k = Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            Vector3 c = LocalCenter;
            centre = c == Vector3.zero ? transform.position : transform.TransformPoint(c);
            radius = LocalRadius * k;
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override float LocalRadius { get { return radius; } }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public static class Physics
    {
        // Enabled colliders on active objects.
        static List<Collider> ActiveColliders()
        {
            List<Collider> list = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
                if (c.enabled) list.Add(c);
            return list;
        }

        // Nearest sphere the ray enters within maxDistance; as in Unity, a collider containing the origin is not hit.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
        {
            hitInfo = new RaycastHit();
            Vector3 d = ray.direction;
            if (d.sqrMagnitude == 0f) return false;
            bool found = false;
            float best = maxDistance;
            foreach (Collider c in ActiveColliders())
            {
                c.GetSphere(out Vector3 centre, out float r);
                Vector3 m = ray.origin - centre;
                float b = Vector3.Dot(m, d);
                float cc = Vector3.Dot(m, m) - r * r;
                if (cc <= 0f || b > 0f) continue;
                float disc = b * b - cc;
                if (disc < 0f) continue;
                float t = -b - Mathf.Sqrt(disc);
                if (t > best || (found && t == best)) continue;
                found = true;
                best = t;
                hitInfo = new RaycastHit { collider = c };
            }
            return found;
        }

        // Colliders whose sphere touches the given one, nearest centre first.
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            List<Collider> hits = new List<Collider>();
            List<float> dists = new List<float>();
            foreach (Collider c in ActiveColliders())
            {
                c.GetSphere(out Vector3 centre, out float r);
                float dist = Vector3.Distance(centre, position);
                if (dist > r + radius) continue;
                int i = 0;
                while (i < dists.Count && dists[i] <= dist) i++;
                hits.Insert(i, c);
                dists.Insert(i, dist);
            }
            return hits.ToArray();
        }
    }
}
