/*
 * Steers a rigidbody sideways by pushing its x velocity toward the Horizontal input times Speed.
 */
using UnityEngine;

public class GA_ExampleController : MonoBehaviour
{
    public float Speed = 1;
    public float MaxVelocityChange = 10;

    void Update()
    {
        Vector3 force = new Vector3(Input.GetAxis("Horizontal"), 0, 0);
        force *= Speed;

        // Apply a force that attempts to reach our target velocity
        Vector3 velocity = rigidbody.velocity;
        Vector3 velocityChange = force - velocity;
        // Clamping caps the change per frame: with a target of 5 and a current velocity of -10,
        // the change of 15 is cut to 10.
        velocityChange.x = Mathf.Clamp(velocityChange.x, -MaxVelocityChange, MaxVelocityChange);
        // Zeroing y and z leaves vertical and depth motion untouched.
        velocityChange.y = 0;
        velocityChange.z = 0;

        rigidbody.AddForce(velocityChange, ForceMode.VelocityChange);
    }
}
