using UnityEngine;

public class BaseManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Logs which scene is active; no other behaviour.
		Debug.Log("Current scene : Base");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
