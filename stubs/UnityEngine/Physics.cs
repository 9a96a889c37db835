// Stand-in for the Unity engine's physics: rigidbodies move by their velocity; colliders are
// boxes (size about the position, rotation ignored); overlaps that begin send OnTriggerEnter or
// OnCollisionEnter; SphereCast sweeps a sphere against the boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;

        public void AddForce(Vector3 force, ForceMode mode) { velocity += force; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 size = Vector3.one;
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        internal void Bounds(out Vector3 min, out Vector3 max)
        {
            min = transform.position - size * 0.5f;
            max = transform.position + size * 0.5f;
        }
    }

    public class MeshCollider : Collider { }

    public class Collision
    {
        public Collider collider { get; private set; }
        public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
        public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
        public Transform transform { get { return gameObject.transform; } }
        internal Collision(Collider other) { collider = other; }
    }

    public static class Physics
    {
        static List<Collider> Colliders()
        {
            return Host.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled).ToList();
        }

        internal static void Step()
        {
            foreach (Rigidbody rb in Host.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody>()))
                if (!rb.isKinematic) rb.transform.position += rb.velocity * Time.fixedDeltaTime;

            List<Collider> all = Colliders();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((ra == null && rb == null) || ra == rb) continue;
                    a.Bounds(out Vector3 amin, out Vector3 amax);
                    b.Bounds(out Vector3 bmin, out Vector3 bmax);
                    bool touching = amin.x <= bmax.x && amax.x >= bmin.x && amin.y <= bmax.y && amax.y >= bmin.y && amin.z <= bmax.z && amax.z >= bmin.z;
                    if (!Host.NewContact(a, b, touching)) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    Send(a, ra, trigger ? (object)b : new Collision(b), trigger);
                    Send(b, rb, trigger ? (object)a : new Collision(a), trigger);
                }
        }

        static void Send(Collider self, Rigidbody body, object other, bool trigger)
        {
            string message = trigger ? "OnTriggerEnter" : "OnCollisionEnter";
            if (!self) return;
            Host.SendMessage(self.gameObject, message, other);
            if (body != null && body.gameObject != self.gameObject) Host.SendMessage(body.gameObject, message, other);
        }

        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo)
        {
            return SphereCast(ray, radius, out hitInfo, Mathf.Infinity);
        }

        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float best = maxDistance;
            bool found = false;
            foreach (Collider c in Colliders())
            {
                c.Bounds(out Vector3 min, out Vector3 max);
                Vector3 r = new Vector3(radius, radius, radius);
                // The sphere is swept as a ray against the box grown by the radius on each side.
                // Near edges and corners this can report a hit that Unity's real sphere would
                // miss.
                if (!Slab(ray, min - r, max + r, out float enter) || enter < 0 || enter > best) continue;
                Vector3 centre = ray.GetPoint(enter);
                Vector3 point = new Vector3(Mathf.Clamp(centre.x, min.x, max.x), Mathf.Clamp(centre.y, min.y, max.y), Mathf.Clamp(centre.z, min.z, max.z));
                // Only the point is filled in here, whereas Unity's SphereCast also reports the
                // distance, normal and collider hit.
                hitInfo = new RaycastHit { point = point };
                best = enter;
                found = true;
            }
            return found;
        }

        // Where the ray enters the box; false when it misses or starts inside.
        static bool Slab(Ray ray, Vector3 min, Vector3 max, out float enter)
        {
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) { enter = 0; return false; }
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                tmin = Math.Max(tmin, Math.Min(t1, t2));
                tmax = Math.Min(tmax, Math.Max(t1, t2));
            }
            enter = tmin;
            return tmax >= tmin && tmin >= 0;
        }
    }
}
