// Stand-in for Unity's physics (colliders, rigidbodies, collisions, raycasts): a rigidbody falls and slides on the colliders without one, box against box, and is told of each contact; no raycast hits.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        /// <summary>
        /// Zero-size box at the object's position in this stub, where Unity gives the collider's
        /// world-space bounding box.
        /// </summary>
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        /// <summary>
        /// Scaled but never rotated here, so a turned box still collides as an unturned one;
        /// Unity's bounds enclose the rotated box.
        /// </summary>
        public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale));
    }

    public class MeshCollider : Collider { }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public bool freezeRotation { get; set; }
        // The colliders it touched at the last step.
        internal List<Collider> m_Touching = new List<Collider>();
    }

    public class Rigidbody2D : Component
    {
        public float angularVelocity { get; set; }
        /// <summary>
        /// Does nothing in this stub; in Unity it spins the body, which changes angularVelocity.
        /// </summary>
        public void AddTorque(float torque) { }
    }

    public class Collision
    {
        readonly Collider m_Other;
        internal Collision(Collider other) { m_Other = other; }
        public GameObject gameObject => m_Other != null ? m_Other.gameObject : null;
        public Transform transform => gameObject != null ? gameObject.transform : null;
    }

    public class Collision2D { }

    public struct RaycastHit
    {
        public Collider collider { get; }
    }

    public static class Physics
    {
        static readonly Vector3 Gravity = new Vector3(0, -9.81f, 0);
        // Sliding friction on a contact, as a deceleration (units/s²).
        const float Friction = 6f;

        /// <summary>
        /// Never hits here, unlike Unity, which reports the first collider along the ray.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hit) { hit = default; return false; }

        // One step of the player loop: each rigidbody moves under gravity; one with a collider is pushed
        // out of the colliders without a rigidbody that it overlaps (its speed into them stopped,
        // its sliding slowed), and gets OnCollisionEnter, OnCollisionStay and OnCollisionExit.
        internal static void Simulate(float dt)
        {
            var objects = GameObject.s_All.Where(go => go.activeInHierarchy).ToList();
            var bodies = objects.Where(go => go.Existing(typeof(Rigidbody)) != null).ToList();
            if (bodies.Count == 0) return;
            // Only colliders without a rigidbody are pushed against, so two rigidbodies pass
            // through each other, unlike in Unity.
            var statics = objects.Except(bodies)
                .SelectMany(go => go.GetComponents(typeof(Collider)).Cast<Collider>()).Where(c => c.enabled).ToList();
            foreach (var go in bodies)
            {
                var body = (Rigidbody)go.Existing(typeof(Rigidbody));
                body.velocity += Gravity * dt;
                go.transform.position += body.velocity * dt;
                if (!(go.Existing(typeof(Collider)) is Collider own) || !own.enabled) continue;
                var touching = new List<Collider>();
                foreach (var other in statics)
                {
                    float[] aMin = Axes(own.bounds.min), aMax = Axes(own.bounds.max), bMin = Axes(other.bounds.min), bMax = Axes(other.bounds.max);
                    float[] overlap = Enumerable.Range(0, 3).Select(i => Mathf.Min(aMax[i], bMax[i]) - Mathf.Max(aMin[i], bMin[i])).ToArray();
                    if (overlap.Min() < -0.001f) continue;
                    touching.Add(other);
                    int axis = overlap[0] <= overlap[1] && overlap[0] <= overlap[2] ? 0 : overlap[1] <= overlap[2] ? 1 : 2;
                    float side = aMin[axis] + aMax[axis] >= bMin[axis] + bMax[axis] ? 1 : -1;
                    float[] push = new float[3], v = Axes(body.velocity);
                    push[axis] = side * Mathf.Max(overlap[axis], 0);
                    go.transform.position += Vec(push);
                    if (v[axis] * side < 0) v[axis] = 0;
                    float[] slide = (float[])v.Clone();
                    slide[axis] = 0;
                    float speed = Vec(slide).magnitude, slowed = Mathf.Max(speed - Friction * dt, 0);
                    body.velocity = speed > 0 ? Vec(v) - Vec(slide) * (1 - slowed / speed) : Vec(v);
                }
                foreach (var other in touching)
                {
                    bool stays = body.m_Touching.Contains(other);
                    go.Deliver(stays ? "OnCollisionStay" : "OnCollisionEnter", new Collision(other));
                    other.gameObject.Deliver(stays ? "OnCollisionStay" : "OnCollisionEnter", new Collision(own));
                }
                foreach (var other in body.m_Touching.Except(touching))
                {
                    go.Deliver("OnCollisionExit", new Collision(other));
                    other.gameObject.Deliver("OnCollisionExit", new Collision(own));
                }
                body.m_Touching = touching;
            }
        }

        static float[] Axes(Vector3 v) => new[] { v.x, v.y, v.z };
        static Vector3 Vec(float[] a) => new Vector3(a[0], a[1], a[2]);
    }
}
