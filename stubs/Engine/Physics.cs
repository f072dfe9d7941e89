// Stand-in for the game engine's physics (UnityEngine), plain: bodies moved by force and drag each
// FixedUpdate, rays against axis-aligned box colliders. No contact detection: the host delivers
// OnTriggerEnter/OnCollisionEnter with SendMessage.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1f, 1f, 1f);
    }

    public class Collision
    {
        public GameObject gameObject { get; set; }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public float drag;
        public Vector3 velocity;
        private Vector3 force;

        public void AddForce(Vector3 f) => force = force + f;

        internal void Simulate(float dt)
        {
            velocity = velocity + force * dt;
            velocity = velocity - velocity * Math.Min(1f, drag * dt);
            force = Vector3.zero;
            if (!isKinematic) transform.position = transform.position + velocity * dt;
        }
    }

    public struct RaycastHit
    {
        public Transform transform { get; internal set; }
    }

    public static class Physics
    {
        // The nearest enabled box collider of an active object that the ray meets within maxDistance;
        // as in the engine, a box the ray starts inside is not met.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            float best = float.MaxValue;
            foreach (BoxCollider box in GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<BoxCollider>())
            {
                if (!box.enabled) continue;
                Vector3 c = box.transform.position + box.center, h = box.size / 2f;
                float near = float.MinValue, far = maxDistance;
                if (!Slab(origin.x, d.x, c.x - h.x, c.x + h.x, ref near, ref far) || !Slab(origin.y, d.y, c.y - h.y, c.y + h.y, ref near, ref far)
                    || !Slab(origin.z, d.z, c.z - h.z, c.z + h.z, ref near, ref far) || near < 0f || near >= best) continue;
                best = near;
                hitInfo = new RaycastHit { transform = box.transform };
            }
            return best < float.MaxValue;
        }

        private static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
        {
            if (Math.Abs(d) < 1e-6f) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }
    }
}
