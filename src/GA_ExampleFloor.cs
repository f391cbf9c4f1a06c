/*
 * Red floor that reports game over at the contact point when an object named "Ball" hits it, then
 * destroys that object.
 */
using UnityEngine;

public class GA_ExampleFloor : MonoBehaviour {

    void Start()
    {
        renderer.material.color = Color.red; 
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.name.Equals("Ball"))
        {
            GA_ExampleHighScore.GameOver(collision.transform.position);
            Destroy(collision.gameObject);
        }
    }
}
