// Stand-ins for the engine's physics parts: Rigidbody keeps and applies its velocity, colliders are data, nothing detects contacts.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        private Vector3 velocityValue;
        private bool sleeping;

        internal Rigidbody()
        {
            mass = 1f;
            useGravity = true;
            detectCollisions = true;
        }

        public Vector3 velocity
        {
            get { return velocityValue; }
            set
            {
                velocityValue = value;
                sleeping = false;
            }
        }

        public float drag { get; set; }

        public float mass { get; set; }

        public bool useGravity { get; set; }

        /// <summary>
        /// Internal here, so scripts cannot set it; in Unity isKinematic is public.
        /// </summary>
        internal bool isKinematic { get; set; }

        public bool detectCollisions { get; set; }

        public void AddForce(Vector3 force)
        {
            AddForce(force, ForceMode.Force);
        }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            float m = mass <= 0f ? 1f : mass;
            switch (mode)
            {
                case ForceMode.Force: velocityValue = velocityValue + force * (Time.fixedDeltaTime / m); break;
                case ForceMode.Acceleration: velocityValue = velocityValue + force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: velocityValue = velocityValue + force / m; break;
                default: velocityValue = velocityValue + force; break;
            }
            sleeping = false;
        }

        public void Sleep()
        {
            sleeping = true;
            velocityValue = new Vector3(0f, 0f, 0f);
        }

        // One physics step: gravity, drag, then the move.
        internal void Simulate(float dt)
        {
            if (isKinematic || sleeping || destroyed || owner == null || !owner.activeInHierarchy) return;
            if (useGravity) velocityValue = velocityValue + Physics.gravity * dt;
            if (drag > 0f) velocityValue = velocityValue * System.Math.Max(0f, 1f - drag * dt);
            transform.position = transform.position + velocityValue * dt;
        }
    }

    /// <summary>
    /// Unity's Collider has enabled, isTrigger, bounds and attachedRigidbody; this one has no
    /// members of its own.
    /// </summary>
    public class Collider : Component
    {
    }

    public class CapsuleCollider : Collider
    {
        public float height { get; set; } = 2f;
    }

    // A contact the host or a test delivers with EngineHost.Collide.
    public class Collision
    {
        private readonly GameObject other;
        private readonly Collider otherCollider;
        private readonly Vector3 contactPoint;

        public Collision(GameObject gameObject, Collider collider, Vector3 point)
        {
            other = gameObject;
            otherCollider = collider;
            contactPoint = point;
        }

        public GameObject gameObject { get { return other; } }

        public Collider collider { get { return otherCollider; } }

        internal Vector3 point { get { return contactPoint; } }
    }

    public static class Physics
    {
        /// <summary>
        /// In Unity, Physics.gravity is a public property that scripts can read and set; here only
        /// the stub itself reaches it.
        /// </summary>
        internal static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        // No physics world is kept: a ray hits nothing.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            return false;
        }
    }
}
