// Stand-in for Unity's physics and navigation (UnityEngine): colliders as plain axis-aligned
// boxes of a size the scene sets, Rigidbody velocity without gravity, Raycast against those boxes,
// and a NavMeshAgent that walks a flat navigation mesh at height 0.
using System;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
        public bool isTrigger;
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>
        /// Ignores the object's rotation and scale, so the box keeps its world-aligned, unscaled
        /// extent, unlike Unity, where a collider turns and scales with its Transform.
        /// </summary>
        internal Vector3 min => transform.position + center - size * 0.5f;
        internal Vector3 max => transform.position + center + size * 0.5f;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t; t = t.parent)
                {
                    var rb = t.gameObject.GetComponent<Rigidbody>();
                    if (rb) return rb;
                }
                return null;
            }
        }

        internal bool Overlaps(Collider other)
        {
            Vector3 a = min, b = max, c = other.min, d = other.max;
            return a.x < d.x && c.x < b.x && a.y < d.y && c.y < b.y && a.z < d.z && c.z < b.z;
        }

        internal bool Contains(Vector3 p)
        {
            Vector3 a = min, b = max;
            return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z;
        }
    }

    public class BoxCollider : Collider { }

    public class CapsuleCollider : Collider { }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public float mass = 1f, drag, angularDrag = 0.05f;

        /// <summary>A push away from the point, fading to nothing at the radius, over one physics step.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            var away = transform.position - explosionPosition;
            // A radius of 0 leaves every body off the point unpushed, whereas Unity then applies
            // the full force at any distance.
            if (away.magnitude > explosionRadius) return;
            var direction = away.sqrMagnitude > 0 ? away.normalized : Vector3.up;
            velocity = velocity + direction * (explosionForce * (1 - away.magnitude / explosionRadius) * Time.fixedDeltaTime / mass);
        }

        internal void Move(float dt)
        {
            if (isKinematic) return;
            velocity = velocity * Math.Max(0f, 1f - drag * dt);
            transform.position += velocity * dt;
        }
    }

    public struct RaycastHit
    {
        public float distance;
    }

    public static class Physics
    {
        /// <summary>The nearest collider the ray meets; a collider holding the origin is passed through.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = default;
            var dir = direction.normalized;
            bool found = false;
            float best = float.MaxValue;
            foreach (var c in Engine.Live<Collider>())
            {
                if (c.Contains(origin)) continue;
                float near = 0, far = best;
                Vector3 lo = c.min, hi = c.max;
                if (!Slab(origin.x, dir.x, lo.x, hi.x, ref near, ref far) || !Slab(origin.y, dir.y, lo.y, hi.y, ref near, ref far)
                    || !Slab(origin.z, dir.z, lo.z, hi.z, ref near, ref far)) continue;
                found = true;
                best = near;
                hitInfo = new RaycastHit { distance = near };
            }
            return found;
        }

        static bool Slab(float o, float d, float lo, float hi, ref float near, ref float far)
        {
            if (MathF.Abs(d) < 1e-8f) return o >= lo && o <= hi;
            float a = (lo - o) / d, b = (hi - o) / d;
            near = Math.Max(near, Math.Min(a, b));
            far = Math.Min(far, Math.Max(a, b));
            return near <= far;
        }
    }

    /// <summary>The old navigation API: walks straight toward its destination on the flat mesh,
    /// held at baseOffset above it, until stopped.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float baseOffset, speed = 3.5f;
        Vector3 target;
        bool going, stopped;

        public Vector3 destination { get => target; set { target = value; going = true; } }

        public float remainingDistance
        {
            get
            {
                var d = target - transform.position;
                d.y = 0;
                return going ? d.magnitude : 0f;
            }
        }

        public void Stop() => stopped = true;
        public void Resume() => stopped = false;

        internal void Move(float dt)
        {
            var p = transform.position;
            var d = target - p;
            d.y = 0;
            if (going && !stopped && d.sqrMagnitude > 0)
            {
                // The agent reaches full speed and faces its heading at once, whereas Unity's
                // agent speeds up by its acceleration and turns at its angularSpeed.
                p += d.magnitude <= speed * dt ? d : d.normalized * (speed * dt);
                transform.rotation = Quaternion.LookRotation(d);
            }
            p.y = baseOffset;
            transform.position = p;
        }
    }
}
