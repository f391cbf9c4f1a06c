using UnityEngine;

/// <summary>
/// The hub's metro line. The level map hands it the chosen hub; departing saves the game, gives
/// that hub to the metro triggers that load it and sends the metro off. The tube gates report
/// through SetSignal whether they stand open.
/// </summary>
public class Tube : MonoBehaviour {

	[DoNotSerialize]
	public HubBase hubBase;

	public bool isSignalOn;

	public void SetSignal(bool signal) {

		isSignalOn = signal;
	}

	public void Depart() {

		// The player is aboard the car that leaves, so the save places them at the DummyPoint.
		GameManager.stageManager_Cache.SaveGame(GameManager.currentDataFile, true);

		foreach (MetroTrigger trigger in FindObjectsOfType<MetroTrigger>()) {
			trigger.hubBase = hubBase;
		}

		GameObject.Find("Metro").GetComponent<Metro>().Depart();
	}
}
