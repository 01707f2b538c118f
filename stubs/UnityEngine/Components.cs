// Stand-in for the Unity engine's built-in components (the engine, its physics and renderer are
// not rebuilt): a Rigidbody that the physics step moves by its velocity and turns by its angular
// velocity (no gravity, no collisions), colliders, renderers, meshes and materials as data.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;

        public void Sleep()
        {
            velocity = Vector3.zero;
            angularVelocity = Vector3.zero;
        }

        internal void Step(float deltaTime)
        {
            transform.position += velocity * deltaTime;
            float turn = angularVelocity.magnitude * Mathf.Rad2Deg * deltaTime;
            if (turn > 0) transform.rotation = Quaternion.AngleAxis(turn, angularVelocity) * transform.rotation;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
    }

    public class CapsuleCollider : Collider
    {
    }

    public class Mesh : Object
    {
    }

    public class Material : Object
    {
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;

        /// <summary>
        /// The placeholder meshes are unit cubes.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, transform.localScale);
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
    }

    public class ParticleSystem : Component
    {
    }
}
