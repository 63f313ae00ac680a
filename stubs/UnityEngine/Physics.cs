// Stand-in for the Unity engine, not the engine: the least physics that runs the scripts, with no
// collision detection (the host delivers OnTriggerEnter as a message).
namespace UnityEngine
{
    public class Collider : Component
    {
    }

    public class CharacterController : Collider
    {
        /// <summary>
        /// Whether the last Move met the ground.
        /// </summary>
        public bool isGrounded { get; private set; }

        /// <summary>
        /// The ground is flat, at y = 0.
        /// </summary>
        public void Move(Vector3 motion)
        {
            Vector3 position = transform.position + motion;
            isGrounded = position.y <= 0;
            if (isGrounded)
                position.y = 0;
            transform.position = position;
        }
    }

    public enum ForceMode
    {
        Acceleration
    }

    public class Rigidbody : Component
    {
        public float maxAngularVelocity { get; set; } = 7;
        public Vector3 angularVelocity { get; set; }

        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            Vector3 velocity = angularVelocity + transform.rotation * torque * Time.deltaTime;
            float speed = velocity.magnitude;
            angularVelocity = speed > maxAngularVelocity ? velocity * (maxAngularVelocity / speed) : velocity;
        }
    }
}
