/*
 * Spins the object about local Z at speed degrees per second.
 */
using UnityEngine;

public class UI_SimpleRotate : MonoBehaviour {
	
	public float speed;
	float rot;
	
	void Update () {
		
		rot += speed * Time.deltaTime;
		
		transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, rot));
	}
}
