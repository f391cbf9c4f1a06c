/*
 * Behaves as a metro trigger in one of two modes. In the plain mode, a Player-layer collider
 * entering calls Arrive on the scene's Metro. In the event-driven mode, it waits for a collider
 * named FrontTrigger. It then disables itself and runs StartLoadScene, which fades out, pauses,
 * points the GameManager's current scene, data file and level at hubBase, and loads that hub.
 */
using UnityEngine;
using System.Collections;

[DoNotSerialize]
public class MetroTrigger : MonoBehaviour {

	public bool isEventDriven;
	public bool isActivated;

	public HubBase hubBase;
	
	Metro metro;
	GameManager GM;

	void Awake () {

		metro = GameObject.Find ("Metro").GetComponent < Metro> ();
		GM = GameObject.Find ("GameManager").GetComponent<GameManager> ();
	}

	void OnTriggerEnter (Collider other) {

		if (isEventDriven) {
			Debug.Log(other.gameObject.name);

			if(other.gameObject.name == "FrontTrigger"){
				// Disabling the collider stops a second entry from starting another load.
				collider.enabled = false;
				StartCoroutine(StartLoadScene());
			}

		} else {

			if (other.gameObject.layer == LayerMask.NameToLayer ("Player")) {
			
				metro.Arrive();
			}
		}
	}

	IEnumerator StartLoadScene () {

		GM.playerInfo.playerStatus.isLoading = true;
		GM.ui_Control.ui_Cursor.DisableCursor();
		
		GM.ui_Control.TweenFadeOut.gameObject.SetActive(true);
		GM.ui_Control.TweenFadeOut.Stop();
		GM.ui_Control.TweenFadeOut.Play();
		
		// Waits frame by frame until the fade-out finishes, so the pause and the loading logo come
		// after the screen is dark.
		while (GM.ui_Control.TweenFadeOut.IsPlaying) {
			yield return new WaitForEndOfFrame();
		}
		
		GM.SM.PauseGame ();
		
		GM.ui_Control.loadingLogo.gameObject.SetActive (true);
		
		yield return new WaitForEndOfFrame ();
		
		GameManager.currentScene = hubBase.hubSceneName;
		GameManager.currentDataFile = hubBase.hubDataName;
		GameManager.currentLevelName = hubBase.hubName;
		GameManager.currentLevelName = hubBase.hubName;
		// The entry ID and hub index are set before LoadScene, which runs last and reads the new
		// state.
		GameManager.entryID = 100;//entry 100 = hub
		GM.LM.currentHub = hubBase;
		GM.LM.currentHubIndex = GM.LM.FindHubIndex (hubBase.hubSceneName);
		
		GM.SM.LoadScene (false);
	}
}
