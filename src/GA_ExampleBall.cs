/*
 * Keeps a ball moving at a constant Speed, starting mostly downward with a small random sideways
 * drift.
 */
using UnityEngine;

public class GA_ExampleBall : MonoBehaviour
{
    public float Speed = 1;

    void Start()
    {
        // The x component falls between -0.1 and 0.1 before scaling.
        rigidbody.velocity = new Vector3(Random.value * 0.2f - 0.1f, -1, 0) * Speed;
    }

    void Update()
    {
        //Constant Acceleration
        rigidbody.AddForce(Vector3.down * 0.0001f);
        // Renormalizing every frame holds the magnitude at Speed whatever the forces do.
        rigidbody.velocity = rigidbody.velocity.normalized * Speed;
    }
}
