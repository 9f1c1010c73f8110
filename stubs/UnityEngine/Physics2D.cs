// Stand-in for Unity's 2D physics components, with no simulation: bodies keep the velocity that
// forces give them, and contacts come from the host through SendMessage.
namespace UnityEngine
{
    public enum RigidbodyType2D
    {
        Dynamic,
        Kinematic,
        Static
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public RigidbodyType2D bodyType;
        public float gravityScale = 1f;

        /// <summary>
        /// The force acts on a mass of 1 over one physics step of 0.02 s.
        /// </summary>
        public void AddForce(Vector2 force)
        {
            velocity += force * 0.02f;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class Collision2D
    {
        public Collider2D collider;
    }
}
