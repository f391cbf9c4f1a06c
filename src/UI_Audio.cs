/*
 * Plays UI hover and click sounds. Each call stops its source first, so the clip restarts from the
 * beginning.
 */
using UnityEngine;

public class UI_Audio : MonoBehaviour {
	
	public AudioSource hoverSound;
	public AudioSource clickSound;
	
	

	public void playHoverSound(){

		hoverSound.Stop();
		hoverSound.Play();


	}
	
	public void playClickSound(){

		clickSound.Stop();
		clickSound.Play();


	}
	
	
	// Update is called once per frame
	void Update () {
		
	}
}
