using UnityEngine;
using Pathfinding;

/// <summary>
/// Per-level settings on the NavigationManager: the level's temperature (changed by
/// TemperatureControl zones), published to GameManager.currentTemperatureLevel each frame, and
/// the navigation tile helper that StageManager switches on after loading.
/// </summary>
public class SceneInformation : MonoBehaviour {

	[Range(0, 1)]
	public float temperature;
	public TileHandlerHelper tileHandlerHelper;

	void Update () {
		GameManager.currentTemperatureLevel = temperature;
	}
}
