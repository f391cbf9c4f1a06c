/*
 * Spins an object at a constant per-axis speed. The speed for each axis is picked once in Start
 * between its min and max values. Each chosen axis can also start at a random angle from 0 to 360.
 */
using UnityEngine;

public class SimpleRotation : MonoBehaviour {
	
	public Vector3 rotationSpeedMin;
	public Vector3 rotationSpeedMax;
	
	public bool randomStartRotationX;
	public bool randomStartRotationY;
	public bool randomStartRotationZ;
	
	Vector3 currentRotation;
	
	Vector3 rotationSpeed;
	
	// Use this for initialization
	void Start () {
		
		float newXRotation = 0f;
		float newYRotation = 0f;
		float newZRotation = 0f;
		
		if (randomStartRotationX) {
			newXRotation = Random.Range (0f, 360f);
		}
		if (randomStartRotationY) {
			newYRotation = Random.Range (0f, 360f);
		}
		if (randomStartRotationZ) {
			newZRotation = Random.Range (0f, 360f);
		}
		
		// Unchosen axes start at 0 degrees, not at the object's rotation in the scene.
		currentRotation = new Vector3(newXRotation, newYRotation, newZRotation);
		
		rotationSpeed = new Vector3 (Random.Range (rotationSpeedMin.x, rotationSpeedMax.x), 
		                             Random.Range (rotationSpeedMin.y, rotationSpeedMax.y), 
		                             Random.Range (rotationSpeedMin.z, rotationSpeedMax.z));
	}
	
	// Update is called once per frame
	void Update () {
		// Accumulating Euler angles here keeps the spin frame-rate independent. For example, a
		// speed of 90 on Y turns the object a quarter turn each second.
		currentRotation += rotationSpeed * Time.deltaTime;
		transform.localRotation = Quaternion.Euler(currentRotation);
	}
}
