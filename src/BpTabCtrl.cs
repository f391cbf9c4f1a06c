/*
 * Shows or hides this tab by switching its game object's active state.
 */
using UnityEngine;

public class BpTabCtrl : MonoBehaviour {
	
	public void Show()
	{
		gameObject.SetActive(true);
	}
	
	
	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
