/*
 * Stand-in of the Unity engine (not Unity itself): box colliders, rigidbodies, rays and the
 * trigger, particle and mouse messages. A collider is an axis-aligned box around its transform.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.AI;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>
        /// Extents never turn with the transform, so every collider here is an axis-aligned box
        /// even when rotated, whereas Unity's BoxCollider is an oriented box; only the centre
        /// offset is rotated.
        /// </summary>
        internal virtual Vector3 Extents => size / 2;
        internal Vector3 Min(Vector3 at) => at + transform.rotation * center - Extents;
        internal Vector3 Max(Vector3 at) => at + transform.rotation * center + Extents;
        internal Vector3 min => Min(transform.position);
        internal Vector3 max => Max(transform.position);
    }

    public class BoxCollider : Collider { }

    /// <summary>
    /// This collides as the same box as any other collider here, unlike Unity, whose MeshCollider
    /// follows the shape of its mesh.
    /// </summary>
    public class MeshCollider : Collider { }

    /// <summary>
    /// Move here returns nothing and only lifts onto solid tops below, never stopping sideways;
    /// Unity's Move also blocks and slides along walls and returns CollisionFlags.
    /// </summary>
    public class CharacterController : Collider
    {
        public float height = 2;
        public float radius = 0.5f;

        internal override Vector3 Extents => new Vector3(radius, height / 2, radius);

        // Moves by motion, and stands on top of a solid collider that its centre was above.
        public void Move(Vector3 motion) => transform.position = Physics.Land(this, transform.position + motion);
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool useGravity = true;

        /// <summary>
        /// Adds torque times deltaTime straight to angularVelocity, ignoring the mass and inertia
        /// tensor that Unity's default force mode divides by.
        /// </summary>
        public void AddTorque(Vector3 torque) => angularVelocity += torque * EngineLoop.deltaTime;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Reset()
        {
            ignored.Clear();
            touching.Clear();
        }

        internal static IEnumerable<Collider> Live() =>
            EngineLoop.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled).ToList();

        internal static bool Ignored(Collider a, Collider b) => ignored.Contains((a, b)) || ignored.Contains((b, a));

        public static void IgnoreCollision(Collider collider1, Collider collider2) => ignored.Add((collider1, collider2));

        // Where a collider moving from its place to after ends: on top of a solid collider that its centre was above.
        internal static Vector3 Land(Collider self, Vector3 after)
        {
            float centerBefore = self.transform.position.y + self.center.y;
            foreach (Collider c in Live().Where(c => !c.isTrigger && c.gameObject != self.gameObject && !Ignored(self, c)))
            {
                Vector3 lo = self.Min(after), hi = self.Max(after), cMin = c.min, cMax = c.max;
                bool over = lo.x < cMax.x && hi.x > cMin.x && lo.z < cMax.z && hi.z > cMin.z;
                if (over && centerBefore >= cMax.y && lo.y < cMax.y) after.y += cMax.y - lo.y;
            }
            return after;
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 aMin = a.min, aMax = a.max, bMin = b.min, bMax = b.max;
            return aMin.x <= bMax.x && aMax.x >= bMin.x && aMin.y <= bMax.y && aMax.y >= bMin.y && aMin.z <= bMax.z && aMax.z >= bMin.z;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            foreach (Collider c in Live())
            {
                float near = 0, far = maxDistance;
                Vector3 lo = c.min, hi = c.max;
                bool miss = false;
                for (int axis = 0; axis < 3 && !miss; axis++)
                {
                    float o = Get(ray.origin, axis), d = Get(ray.direction, axis), l = Get(lo, axis), h = Get(hi, axis);
                    if (Math.Abs(d) < 1e-6f) miss = o < l || o > h;
                    else
                    {
                        float t1 = (l - o) / d, t2 = (h - o) / d;
                        near = Math.Max(near, Math.Min(t1, t2));
                        far = Math.Min(far, Math.Max(t1, t2));
                        miss = near > far;
                    }
                }
                bool inside = ray.origin.x > lo.x && ray.origin.x < hi.x && ray.origin.y > lo.y && ray.origin.y < hi.y && ray.origin.z > lo.z && ray.origin.z < hi.z;
                if (!miss && !inside && (hitInfo.collider == null || near < hitInfo.distance))
                    hitInfo = new RaycastHit { collider = c, distance = near };
            }
            return hitInfo.collider != null;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) =>
            Raycast(new Ray(origin, direction), out hitInfo, maxDistance);

        static float Get(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;

        public static bool CheckSphere(Vector3 position, float radius, int layerMask) => Live().Any(c =>
        {
            Vector3 lo = c.min, hi = c.max;
            var closest = new Vector3(Mathf.Clamp(position.x, lo.x, hi.x), Mathf.Clamp(position.y, lo.y, hi.y), Mathf.Clamp(position.z, lo.z, hi.z));
            return (layerMask & (1 << c.gameObject.layer)) != 0 && Vector3.Distance(closest, position) <= radius;
        });

        // Moves rigidbodies and navigation agents by one frame.
        internal static void Simulate()
        {
            float dt = Time.deltaTime;
            foreach (GameObject o in EngineLoop.objects.Where(o => o.activeInHierarchy).ToList())
            {
                Rigidbody body = o.GetComponent<Rigidbody>();
                if (body != null)
                {
                    if (body.useGravity) body.velocity += gravity * dt;
                    Vector3 after = o.transform.position + body.velocity * dt;
                    Collider own = o.GetComponent<Collider>();
                    Vector3 landed = own != null ? Land(own, after) : after;
                    if (landed.y > after.y) body.velocity = Vector3.zero;
                    o.transform.position = landed;
                    if (body.angularVelocity.magnitude > 0)
                        o.transform.rotation = Quaternion.AngleAxis(body.angularVelocity.magnitude * Mathf.Rad2Deg * dt, body.angularVelocity) * o.transform.rotation;
                }
                NavMeshAgent agent = o.GetComponent<NavMeshAgent>();
                if (agent != null && agent.enabled && agent.hasPath)
                    o.transform.position = Vector3.MoveTowards(o.transform.position, agent.destination, agent.speed * dt);
            }
        }

        // Sends the trigger, particle and mouse messages of this frame.
        internal static void SendMessages()
        {
            List<Collider> live = Live().ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    // Any overlap where one side is a trigger counts here, whereas Unity sends
                    // trigger messages only when one of the two has a Rigidbody or
                    // CharacterController.
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && !Ignored(a, b) && Overlap(a, b)) now.Add((a, b));
                }
            foreach ((Collider a, Collider b) in now.Concat(touching.Except(now)).ToList())
            {
                string message = !touching.Contains((a, b)) ? "OnTriggerEnter" : now.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerExit";
                if (a) a.gameObject.SendMessage(message, b);
                if (b) b.gameObject.SendMessage(message, a);
            }
            touching = now;

            // A playing system here hits whatever its own collider box overlaps, whereas Unity
            // particles collide only through the system's collision module and need no collider of
            // their own.
            foreach (ParticleSystem particles in EngineLoop.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<ParticleSystem>()).Where(p => p != null && p.isPlaying).ToList())
            {
                Collider own = particles.GetComponent<Collider>();
                if (own == null || !own.enabled) continue;
                foreach (GameObject hit in live.Where(c => c.gameObject != own.gameObject && Overlap(own, c)).Select(c => c.gameObject).Distinct().ToList())
                    hit.SendMessage("OnParticleCollision", particles.gameObject);
            }

            if (Input.GetMouseButtonDown(0) && Camera.main != null && Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit click, Mathf.Infinity))
                click.collider.gameObject.SendMessage("OnMouseDown");
        }
    }
}
