// Stand-in for the Unity engine's physics, the least that lets the game run: rigidbodies
// integrate velocity, forces and gravity; bodies and CharacterController.Move stop on static
// colliders (boxes, spheres and capsules as their bounds; bodies also on kinematic bodies) and ride
// up low steps, a body sunk in one sticks there, and bodies get OnCollisionEnter/Stay/Exit;
// triggers get OnTriggerEnter/Stay/Exit; Raycast and OverlapSphere test the scene's colliders as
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
                // A ray starting inside a collider does not hit it; triggers are hit, as in Unity 3.
                if (c.bounds.Contains(origin)) continue;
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

        /// One physics step: rigidbodies that are not kinematic move under gravity, forces and
        /// velocity, stopping on static colliders; then collision and trigger messages.
        internal static void Step()
        {
            float dt = Time.deltaTime;
            var all = Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>().Where(c => c.enabled).ToList();
            var body = all.ToDictionary(c => c, c => c.attachedRigidbody);
            // Solid colliders with no rigidbody or a kinematic one: they stop bodies (bounds taken once a step).
            var solid = all.Where(c => !c.isTrigger && !(c is CharacterController) && (!body[c] || body[c].isKinematic)).Select(c => (c, b: c.bounds)).ToList();
            foreach (Rigidbody rb in Object.FindObjectsOfType(typeof(Rigidbody)))
            {
                if (rb.isKinematic) { rb.accumulatedForce = Vector3.zero; continue; }
                var v = rb.velocity;
                if (rb.useGravity) v += gravity * dt;
                v += rb.accumulatedForce * (dt / (rb.mass <= 0 ? 1 : rb.mass));
                v *= 1 / (1 + rb.drag * dt);
                rb.accumulatedForce = Vector3.zero;
                var own = all.Where(c => !c.isTrigger && body[c] == rb).ToList();
                var root = rb.transform.root;
                var statics = solid.Where(s => !s.c.transform.IsChildOf(root)).ToList();
                var moved = v * dt;
                if (own.Count > 0)
                {
                    // A body sunk in a static box (deeper than the skin) is stuck there.
                    var ob = Union(own);
                    moved = statics.Any(s => Overlap(ob, s.b, Skin)) ? Vector3.zero : Sweep(ob, moved, statics.Select(s => s.b), out _);
                    for (int i = 0; i < 3; i++) if (moved[i] != v[i] * dt) v[i] = 0;
                }
                rb.velocity = v;
                rb.transform.position += moved;
                // Touching within the contact offset counts as a contact, as a resting body's does.
                var touching = new List<Collider>();
                if (own.Count > 0)
                {
                    var b = Union(own);
                    touching = statics.Where(s => Overlap(b, s.b, -ContactOffset)).Select(s => s.c).ToList();
                }
                Contacts(rb.gameObject, rb.contacts, touching, "OnCollision", c => new Collision { collider = c, relativeVelocity = -v });
                rb.contacts = touching;
            }
            var triggers = all.Where(c => c.isTrigger).ToList();
            if (triggers.Count == 0) return;
            var others = all.Where(c => !c.isTrigger).Select(c => (c, b: c.bounds)).ToList();
            foreach (var t in triggers)
            {
                var tb = t.bounds;
                bool moving = body[t];
                var inside = others.Where(o => o.c.gameObject != t.gameObject && (moving || body[o.c] || o.c is CharacterController)
                        && Overlap(tb, o.b, 0)).Select(o => o.c).ToList();
                foreach (var c in inside)
                    Send(c.gameObject, (t.triggered.Contains(c) ? "OnTriggerStay" : "OnTriggerEnter"), t);
                foreach (var c in t.triggered.Where(c => c && !inside.Contains(c))) Send(c.gameObject, "OnTriggerExit", t);
                Contacts(t.gameObject, t.triggered, inside, "OnTrigger", c => c);
                t.triggered = inside;
            }
        }

        const float ContactOffset = 0.01f;

        static void Contacts(GameObject go, List<Collider> before, List<Collider> now, string prefix, System.Func<Collider, object> arg)
        {
            foreach (var c in now) Send(go, prefix + (before.Contains(c) ? "Stay" : "Enter"), arg(c));
            foreach (var c in before.Where(c => c && !now.Contains(c))) Send(go, prefix + "Exit", arg(c));
        }
        static void Send(GameObject go, string message, object arg)
        {
            if (go && go.active) StandIn.Messages.Send(new[] { go }, message, arg, SendMessageOptions.DontRequireReceiver);
        }

        static Bounds Union(List<Collider> colliders)
        {
            var b = colliders[0].bounds;
            foreach (var c in colliders.Skip(1)) b.Encapsulate(c.bounds);
            return b;
        }

        /// Whether two boxes overlap by more than 'margin' on every axis (a negative margin: come within it).
        static bool Overlap(Bounds a, Bounds b, float margin)
        {
            for (int i = 0; i < 3; i++)
                if (a.max[i] - b.min[i] <= margin || b.max[i] - a.min[i] <= margin) return false;
            return true;
        }

        /// How far a box may sit inside a static box and still be pushed back out of the face it
        /// came through (deeper, a body is stuck in it).
        const float Skin = 0.2f;

        /// Moves a box by 'motion', one axis at a time (height first), stopping it at the faces of
        /// the static boxes in its way.
        internal static Vector3 Sweep(Bounds b, Vector3 motion, IEnumerable<Bounds> statics, out CollisionFlags flags)
        {
            flags = CollisionFlags.None;
            var done = Vector3.zero;
            foreach (int axis in new[] { 1, 0, 2 })
            {
                float d = motion[axis];
                if (d == 0) continue;
                foreach (var sb in statics)
                {
                    if (!Across(b, sb, axis)) continue;
                    // A step no higher than the skin is ridden up (the next height pass lifts the box).
                    if (axis != 1 && sb.max.y - b.min.y <= Skin) continue;
                    // The room left before the face met: >= 0 moving up/on, <= 0 moving down/back.
                    float gap = d > 0 ? sb.min[axis] - b.max[axis] : sb.max[axis] - b.min[axis];
                    if (d > 0 ? (gap < -Skin || gap >= d) : (gap > Skin || gap <= d)) continue;
                    d = gap;
                    flags |= axis == 1 ? (motion[axis] < 0 ? CollisionFlags.Below : CollisionFlags.Above) : CollisionFlags.Sides;
                }
                done[axis] = d;
                var step = Vector3.zero; step[axis] = d;
                b.center += step;
            }
            return done;
        }

        /// Whether two boxes overlap on the axes other than 'axis'.
        static bool Across(Bounds a, Bounds b, int axis)
        {
            for (int i = 0; i < 3; i++)
                if (i != axis && (a.max[i] - b.min[i] <= 1e-4f || b.max[i] - a.min[i] <= 1e-4f)) return false;
            return true;
        }

        /// CharacterController.Move: the controller's box stops on the static colliders.
        internal static CollisionFlags Move(CharacterController cc, Vector3 motion)
        {
            var root = cc.transform.root;
            var statics = Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>()
                .Where(c => c.enabled && !c.isTrigger && !(c is CharacterController) && !c.attachedRigidbody && !c.transform.IsChildOf(root))
                .Select(c => c.bounds).ToList();
            var moved = Sweep(cc.bounds, motion, statics, out var flags);
            cc.transform.position += moved;
            return flags;
        }
    }
}
