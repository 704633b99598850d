// Stand-in for the Unity engine (UnityEngine): colliders as axis-aligned boxes, raycasts and rigidbodies.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
    }

    public class MeshCollider : Collider
    {
        public bool convex { get; set; }
    }

    public struct RaycastHit
    {
        public Transform transform { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// The velocity is only stored; unlike Unity, nothing moves the body by it.
        /// </summary>
        public Vector3 velocity { get; set; }
    }

    public static class Physics
    {
        // Nearest enabled box or mesh collider of a running object, each the box at its position sized by |lossyScale|.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            Vector3 dir = direction.normalized;
            bool found = false;
            float t;
            hitInfo = new RaycastHit();
            foreach (GameObject g in Engine.objects)
            {
                if (dir == Vector3.zero || !Engine.Running(g))
                    continue;
                foreach (Component c in g.components)
                {
                    Collider col = c as Collider;
                    if (col != null && col.enabled && (col is BoxCollider || col is MeshCollider)
                        && Hit(origin, dir, g.transform.position, g.transform.lossyScale, out t)
                        && t <= maxDistance && (!found || t < hitInfo.distance))
                    {
                        found = true;
                        hitInfo = new RaycastHit { transform = g.transform, point = origin + dir * t, distance = t };
                    }
                }
            }
            return found;
        }

        // Slab test; an origin inside the box hits at distance 0.
        static bool Hit(Vector3 origin, Vector3 dir, Vector3 centre, Vector3 size, out float distance)
        {
            float[] o = { origin.x, origin.y, origin.z }, d = { dir.x, dir.y, dir.z };
            float[] c = { centre.x, centre.y, centre.z }, s = { size.x, size.y, size.z };
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            distance = 0f;
            for (int i = 0; i < 3; i++)
            {
                float lo = c[i] - Math.Abs(s[i]) / 2f, hi = c[i] + Math.Abs(s[i]) / 2f;
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < lo || o[i] > hi)
                        return false;
                    continue;
                }
                near = Math.Max(near, Math.Min((lo - o[i]) / d[i], (hi - o[i]) / d[i]));
                far = Math.Min(far, Math.Max((lo - o[i]) / d[i], (hi - o[i]) / d[i]));
            }
            // Unity reports no hit on a collider the ray starts inside, while this stub hits it at
            // distance 0.
            distance = Math.Max(near, 0f);
            return near <= far && far >= 0f;
        }
    }
}
