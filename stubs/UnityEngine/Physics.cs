// Stand-in for Unity's physics types (colliders, rigidbodies, collisions): keep their state, nothing moves or hits.
namespace UnityEngine
{
    public class Collider : Component { }
    public class BoxCollider : Collider { }
    public class MeshCollider : Collider { }
    public class Rigidbody : Component { }
    public class Collision { }
    public class Collision2D { }
}
