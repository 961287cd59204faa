// Stand-in for Unity's engine API (UnityEngine), not Unity's code: bodies, colliders and ray casts
// with no simulation. A collider is an axis-aligned box around its object's position, and
// positions change only when the host sets them.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
    }

    public abstract class Collider : Component
    {
        public bool isTrigger;

        internal abstract Vector3 extents { get; }

        // The distance along the ray to the box; false where the ray starts inside it or misses.
        internal bool Hit(Ray ray, out float distance)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float origin = ray.origin[i], direction = ray.direction[i];
                float low = transform.position[i] - extents[i], high = transform.position[i] + extents[i];
                if (direction == 0)
                {
                    if (origin < low || origin > high) far = float.NegativeInfinity;
                    continue;
                }
                float t1 = (low - origin) / direction, t2 = (high - origin) / direction;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            return near >= 0 && near <= far;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
        internal override Vector3 extents => size / 2;
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public float height = 2;
        internal override Vector3 extents => new Vector3(radius, Math.Max(height / 2, radius), radius);
    }

    public class Collision
    {
        public Collider collider { get; }
        public Collision(Collider collider) => this.collider = collider;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) => Raycast(new Ray(origin, direction), out hitInfo, maxDistance);

        // The nearest collider of an active object along the ray within maxDistance.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            foreach (Collider collider in Engine.Live().SelectMany(o => o.components.OfType<Collider>()))
                if (collider.Hit(ray, out float distance) && distance <= maxDistance && (hitInfo.collider == null || distance < hitInfo.distance))
                    hitInfo = new RaycastHit { collider = collider, distance = distance };
            return hitInfo.collider != null;
        }
    }
}
