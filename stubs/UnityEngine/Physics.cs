// Stand-in for Unity's engine: colliders as boxes around their transforms, CharacterController, raycasts and the
// Physics queries. There is no physics engine: overlaps raise trigger/collision messages (see UnityHost.Core).
using System;
using System.Collections.Generic;
using UnityHost;

namespace UnityEngine
{
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public class Collider : Component
    {
        [SerializeField] internal bool m_Enabled = true;
        public bool isTrigger;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
        internal virtual Vector3 LocalSize { get { return Vector3.one; } }
        internal bool Live { get { return m_Enabled && !m_Destroyed && m_GameObject.activeInHierarchy; } }
        internal void WorldBox(out Vector3 min, out Vector3 max)
        {
            var c = transform.TransformPoint(LocalCenter);
            var s = Vector3.Scale(LocalSize, transform.lossyScale) * 0.5f;
            // Only the center is rotated, and the box's extents stay on the world axes at any
            // rotation, unlike Unity's colliders, which turn with the transform.
            s = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
            min = c - s;
            max = c + s;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return size; } }
    }

    public class CharacterController : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
        public float stepOffset = 0.3f;
        float m_VerticalSpeed;
        public bool isGrounded { get; private set; }
        public CollisionFlags collisionFlags { get; private set; }
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return new Vector3(radius * 2, Math.Max(height, radius * 2), radius * 2); } }

        public bool SimpleMove(Vector3 speed)
        {
            float dt = Time.deltaTime;
            if (isGrounded) m_VerticalSpeed = 0;
            m_VerticalSpeed += Physics.gravity.y * dt;
            Move(new Vector3(speed.x * dt, m_VerticalSpeed * dt, speed.z * dt));
            return isGrounded;
        }

        // Moves freely sideways; going down, lands on the top of a solid collider under it.
        public CollisionFlags Move(Vector3 motion)
        {
            var t = transform;
            // Sideways motion passes through every collider, and the flags never report Sides or
            // Above, unlike Unity's CharacterController, which stops at walls and reports both.
            t.position = t.position + new Vector3(motion.x, 0, motion.z);
            isGrounded = false;
            float dy = motion.y;
            if (dy < 0)
            {
                WorldBox(out var min, out var max);
                float bottom = min.y, reach = bottom + Math.Max(stepOffset, 0.01f), best = float.NegativeInfinity;
                foreach (var o in Core.colliders)
                {
                    if (!(o is Collider c) || c == this || c.isTrigger || !c.Live) continue;
                    if (Physics.Ignored(gameObject.layer, c.gameObject.layer)) continue;
                    c.WorldBox(out var omin, out var omax);
                    if (omax.x <= min.x || omin.x >= max.x || omax.z <= min.z || omin.z >= max.z) continue;
                    if (omax.y <= reach && omax.y >= bottom + dy && omax.y > best) best = omax.y;
                }
                if (!float.IsNegativeInfinity(best)) { dy = best - bottom; isGrounded = true; }
            }
            // Upward motion passes through ceilings, unlike Unity, which stops the controller
            // under them.
            t.position = t.position + new Vector3(0, dy, 0);
            collisionFlags = isGrounded ? CollisionFlags.Below : CollisionFlags.None;
            return collisionFlags;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        internal virtual Vector2 LocalOffset { get { return Vector2.zero; } }
        internal virtual Vector2 LocalSize { get { return Vector2.one; } }
        internal bool Live { get { return m_Enabled && !m_Destroyed && m_GameObject.activeInHierarchy; } }
        internal void WorldBox(out Vector3 min, out Vector3 max)
        {
            var c = transform.TransformPoint(LocalOffset);
            var sz = LocalSize;
            var s = Vector3.Scale(new Vector3(sz.x, sz.y, 0), transform.lossyScale) * 0.5f;
            s = new Vector3(Math.Abs(s.x), Math.Abs(s.y), 0);
            min = c - s;
            max = c + s;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset;
        public Vector2 size = Vector2.one;
        internal override Vector2 LocalOffset { get { return offset; } }
        internal override Vector2 LocalSize { get { return size; } }
    }

    public class Collision
    {
        internal Collider m_Collider;
        public Collider collider { get { return m_Collider; } }
        public GameObject gameObject { get { return m_Collider.gameObject; } }
        public Transform transform { get { return m_Collider.transform; } }
    }

    public struct RaycastHit
    {
        internal Collider m_Collider;
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get { return m_Collider; } }
        public Transform transform { get { return m_Collider == null ? null : m_Collider.transform; } }
    }

    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
        internal static readonly HashSet<int> s_Ignored = new HashSet<int>();
        static int Key(int a, int b) { return Math.Min(a, b) * 32 + Math.Max(a, b); }
        internal static bool Ignored(int a, int b) { return s_Ignored.Contains(Key(a, b)); }
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (ignore) s_Ignored.Add(Key(layer1, layer2)); else s_Ignored.Remove(Key(layer1, layer2));
        }

        /// <summary>
        /// A layer mask of -1 hits every layer, including Ignore Raycast, unlike Unity's default
        /// mask, which leaves that layer out.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity, -1); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, -1); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            // The host's pointer target is what a ray from the pointer hits.
            if (ray.m_FromPointer && Core.PointerCollider() is Collider pc)
            {
                var p = Core.pointerHitPoint ?? pc.transform.position;
                // A pointer ray hits even past maxDistance or outside layerMask, and here and in
                // Cast the normal is the reversed ray direction, not the surface normal that Unity
                // gives.
                hitInfo = new RaycastHit { m_Collider = pc, point = p, distance = Vector3.Distance(ray.origin, p), normal = -ray.direction };
                return true;
            }
            var all = Cast(ray.origin, ray.direction, 0, maxDistance, layerMask, true);
            hitInfo = all.Count > 0 ? all[0] : default;
            return all.Count > 0;
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, -1);
        }
        /// <summary>
        /// Without fromOutside, a collider that holds the origin is hit at distance 0, unlike
        /// Unity's raycasts, which miss colliders they start inside.
        /// </summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
        {
            return Cast(origin, direction.normalized, 0, maxDistance, -1).ToArray();
        }
        public static RaycastHit[] RaycastAll(Ray ray) { return Cast(ray.origin, ray.direction, 0, Mathf.Infinity, -1).ToArray(); }
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
        {
            var all = Cast(start, (end - start).normalized, 0, Vector3.Distance(start, end), -1, true);
            hitInfo = all.Count > 0 ? all[0] : default;
            return all.Count > 0;
        }
        /// <summary>
        /// The grown boxes keep square edges and corners, so this cast can hit where Unity's swept
        /// sphere would pass by.
        /// </summary>
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance)
        {
            return Cast(origin, direction.normalized, radius, maxDistance, -1).ToArray();
        }

        // Hits of a ray (boxes grown by radius) against the 3D colliders, nearest first. Raycast and Linecast
        // (fromOutside) skip a collider that holds the start point, as Unity's do.
        internal static List<RaycastHit> Cast(Vector3 o, Vector3 d, float radius, float maxDistance, int layerMask, bool fromOutside = false)
        {
            var hits = new List<RaycastHit>();
            foreach (var comp in Core.colliders)
            {
                if (!(comp is Collider c) || !c.Live || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                c.WorldBox(out var min, out var max);
                if (fromOutside && o.x >= min.x && o.x <= max.x && o.y >= min.y && o.y <= max.y && o.z >= min.z && o.z <= max.z) continue;
                var grow = new Vector3(radius, radius, radius);
                if (RayBox(o, d, min - grow, max + grow, out float t) && t <= maxDistance)
                    hits.Add(new RaycastHit { m_Collider = c, point = o + d * t, distance = t, normal = -d });
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits;
        }

        internal static bool RayBox(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float t)
        {
            double tmin = 0, tmax = double.PositiveInfinity;
            t = 0;
            for (int i = 0; i < 3; i++)
            {
                double oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z;
                double lo = i == 0 ? min.x : i == 1 ? min.y : min.z, hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
                if (Math.Abs(di) < 1e-9)
                {
                    if (oi < lo || oi > hi) return false;
                    continue;
                }
                double t1 = (lo - oi) / di, t2 = (hi - oi) / di;
                if (t1 > t2) (t1, t2) = (t2, t1);
                tmin = Math.Max(tmin, t1);
                tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            t = (float)tmin;
            return true;
        }
    }
}
