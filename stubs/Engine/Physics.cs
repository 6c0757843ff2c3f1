// Stand-in for the Unity engine's physics, the least that lets the game run: rigidbodies
// integrate velocity, forces and gravity; Raycast and OverlapSphere test the scene's colliders as
// bounds.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        public static float minPenetrationForPenalty = 0.05f;
        public const int DefaultRaycastLayers = ~(1 << 2);

        static IEnumerable<Collider> Colliders(int mask)
        {
            return Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>()
                .Where(c => c.enabled && (mask & (1 << c.gameObject.layer)) != 0);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
        {
            hit = new RaycastHit();
            var ray = new Ray(origin, direction);
            float best = distance;
            bool any = false;
            foreach (var c in Colliders(layerMask))
            {
                if (c.isTrigger) continue;
                if (c.bounds.IntersectRay(ray, out var d) && d <= best)
                {
                    best = d; any = true;
                    hit = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d), normal = -ray.direction };
                }
            }
            return any;
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
        {
            return Raycast(origin, direction, out hit, distance, DefaultRaycastLayers);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
        {
            return Raycast(origin, direction, out hit, float.PositiveInfinity, DefaultRaycastLayers);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, float distance)
        {
            return Raycast(origin, direction, out _, distance, DefaultRaycastLayers);
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius) { return OverlapSphere(position, radius, ~0); }
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            return Colliders(layerMask).Where(c => Vector3.Distance(c.bounds.ClosestPoint(position), position) <= radius).ToArray();
        }

        /// One physics step: rigidbodies that are not kinematic move under gravity, forces and velocity.
        internal static void Step()
        {
            float dt = Time.deltaTime;
            foreach (Rigidbody rb in Object.FindObjectsOfType(typeof(Rigidbody)))
            {
                if (rb.isKinematic) { rb.accumulatedForce = Vector3.zero; continue; }
                var v = rb.velocity;
                if (rb.useGravity) v += gravity * dt;
                v += rb.accumulatedForce * (dt / (rb.mass <= 0 ? 1 : rb.mass));
                v *= 1 / (1 + rb.drag * dt);
                rb.accumulatedForce = Vector3.zero;
                rb.velocity = v;
                rb.transform.position += v * dt;
            }
        }
    }
}
