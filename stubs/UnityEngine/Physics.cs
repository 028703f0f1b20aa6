// Stand-in for Unity's physics (colliders, rigidbodies, collisions, raycasts): keep their state, nothing moves or hits.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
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
    }

    public class Rigidbody2D : Component
    {
        public float angularVelocity { get; set; }
        public void AddTorque(float torque) { }
    }

    public class Collision
    {
        public GameObject gameObject { get; }
        public Transform transform => gameObject != null ? gameObject.transform : null;
    }

    public class Collision2D { }

    public struct RaycastHit
    {
        public Collider collider { get; }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit) { hit = default; return false; }
    }
}
