/*
 * Sets the scene temperature to temperatureTarget while a Player-layer collider is inside this
 * trigger, and restores the value read in Start on exit.
 */
using UnityEngine;

public class TemperatureControl : MonoBehaviour {

	[Range (0,1)]
	public float temperatureTarget;

	/// <summary>
	/// This is captured once in Start, so exiting the trigger always restores that value, even if
	/// something else changed the temperature meanwhile.
	/// </summary>
	float originalSceneTemperature;
	SceneInformation sceneInformation;
	
	void Start () {

		GameObject navigationManager = GameObject.Find ("NavigationManager");

		// Without a NavigationManager sceneInformation stays unset and the trigger handlers do
		// nothing.
		if (navigationManager != null) {
			sceneInformation = navigationManager.GetComponent<SceneInformation> ();
			originalSceneTemperature = sceneInformation.temperature;
		}
	}

	void OnTriggerEnter (Collider other) {
		if (sceneInformation != null && other.gameObject.layer == LayerMask.NameToLayer ("Player"))
			sceneInformation.temperature = temperatureTarget;
	}
	
	void OnTriggerExit (Collider other) {
		if (sceneInformation != null && other.gameObject.layer == LayerMask.NameToLayer ("Player"))
			sceneInformation.temperature = originalSceneTemperature;
	}
}
