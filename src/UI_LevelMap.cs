/*
 * Sets up the level map each time it opens. Reset clears every hub's label and indicators, marks
 * the current hub, lights the hubs linked to it, and centres the view on the current hub. It keeps
 * the panel invisible until isSplineReady turns true. DisableInteraction and EnableInteraction
 * block and restore input through the background and close button colliders along with hub state.
 */
using UnityEngine;
using System.Collections;

public class UI_LevelMap : MonoBehaviour {
	
	public UITexture background;
	public UIButton closeButton;
	public UICenterOnChild centerChild;
	public UIPanel mapPanel;
	
	public bool isSplineReady;
	
	PlayerInfo playerInfo;

	public void Init(PlayerInfo playerInfoSource)
	{
		playerInfo = playerInfoSource;
	}
	
	public void Reset()
	{
		// The panel stays transparent until WaitForSpline sees isSplineReady; Reset never clears
		// that flag, so once it is true, later opens show the panel at the next end of frame.
		mapPanel.alpha = 0;
		
		//Reset the UI list and remove all indicators
		foreach(GameObject hubObj in GameManager.LM_Cache.hubObjects)
		{
			HubBase hub = hubObj.GetComponent<HubBase>();
			HubBaseUI uiData_hub = hub.hubUI.GetComponent<HubBaseUI>();
			
			uiData_hub.Set_Name(hub.hubName);
			uiData_hub.Reset_HubUI();
		}
		
		//Get current hub and activate indicators for current hub
		HubBase cHub = GameManager.LM_Cache.currentHub.GetComponent<HubBase>();
		HubBaseUI cHubUI = cHub.hubUI.GetComponent<HubBaseUI>();
		
		cHubUI.Show_CurrentHubIndicator();
		StartCoroutine(ActivateCenterOnChild(cHubUI.transform));
		
		//Activate indicators for linked hubs (the hubs player is allowed to move)
		foreach(Transform linkedHub in cHub.hubLinkTransform)
		{
			HubBase linkedHubBase = linkedHub.GetComponent<HubBase>();
			HubBaseUI uiData_linkedHub = linkedHubBase.hubUI.GetComponent<HubBaseUI>();
			
			uiData_linkedHub.Show_ActiveHubIndicator();
		}
		
		
		background.collider.enabled = true;
		closeButton.collider.enabled = true;
		
		StartCoroutine("WaitForSpline");
	}
	
	IEnumerator WaitForSpline()
	{
		while(!isSplineReady)
		{
			yield return new WaitForEndOfFrame();
		}
		
		mapPanel.alpha = 1;
	}
	
	/// <summary>
	/// Enables the centring component for one frame and a single CenterOn call, then disables it
	/// again.
	/// </summary>
	IEnumerator ActivateCenterOnChild(Transform t)
	{
		centerChild.enabled = true;
		yield return new WaitForEndOfFrame();
		centerChild.CenterOn(t);
		centerChild.enabled = false;
	}
	
	public void DisableInteraction()
	{
		foreach(GameObject hubObj in GameManager.LM_Cache.hubObjects)
		{
			HubBase hub = hubObj.GetComponent<HubBase>();
			HubBaseUI uiData_hub = hub.hubUI.GetComponent<HubBaseUI>();
			
			uiData_hub.DisableInteraction();
		}
		
		background.collider.enabled = false;
		closeButton.collider.enabled = false;
	}
	
	/// <summary>
	/// Unlike DisableInteraction, this touches only the hubs linked to the current one, not every
	/// hub.
	/// </summary>
	public void EnableInteraction()
	{
		//Get current hub and activate indicators for current hub
		HubBase cHub = GameManager.LM_Cache.currentHub.GetComponent<HubBase>();
		HubBaseUI cHubUI = cHub.hubUI.GetComponent<HubBaseUI>();
		
		//Activate indicators for linked hubs (the hubs player is allowed to move)
		foreach(Transform linkedHub in cHub.hubLinkTransform)
		{
			HubBase linkedHubBase = linkedHub.GetComponent<HubBase>();
			HubBaseUI uiData_linkedHub = linkedHubBase.hubUI.GetComponent<HubBaseUI>();
			
			uiData_linkedHub.Show_ActiveHubIndicator();
		}
		
		background.collider.enabled = true;
		closeButton.collider.enabled = true;
	}
}
