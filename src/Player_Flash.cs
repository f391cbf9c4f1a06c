/*
 * Runs the player's flashlight, which sits in slot 0 of the flash inventory; that container's
 * value is the battery charge. Init stores the player and movement references and reapplies the
 * saved on/off state. SetupFlash must attach the spawned light object before Update_FlashLight
 * runs, because the update and battery code use the light object, spot light and item that it
 * sets. While the light is on, each frame the intensity follows the remaining charge through a
 * curve, the charge drains, and running dry switches the light off.
 */
using UnityEngine;
using System.Collections.Generic;
using Velvelin;
using PathologicalGames;

public class Player_Flash {

	PlayerInfo playerInfo;
	Sylelix_Normal_Movement playerMovement;

	/// <summary>
	/// Every light object attached by SetupFlash, kept so DestroyAllFlash can remove them; entries
	/// may already have been destroyed.
	/// </summary>
	List<Transform> flash;
	public GameObject lightRangeObject;

	PointLight2D spotLight0;
	LightObject lightObject;

	Item_FlashLight item_FlashLight;
	
	#region Flashlight
	public void Init(Sylelix_Normal_Movement playerMovementToInit, PlayerInfo playerInfoToInit)
	{
		playerInfo = playerInfoToInit;
		playerMovement = playerMovementToInit;

		ItemContainer container = playerInfo.playerFlashInventory.itemContainer[0];

		// The list is created only on the first Init, so light objects already attached to this
		// instance stay tracked.
		if(flash == null)
		{
			flash = new List<Transform>();
		}
		{
			Item_FlashLight flashItem = container.item as Item_FlashLight;
			if(flashItem != null)
			{
				flashItem.HandleEquipOnly(container);
				if(playerInfo.stats.isFlashLightOn)
				{
					// ToggleFlashLight returns at once while no light object is attached, so
					// before SetupFlash this leaves the stored state untouched.
					playerMovement.player_Flash.ToggleFlashLight(true);
				}
				else
				{
					playerMovement.player_Flash.ToggleFlashLight(false);
				}
			}
		}
	}
	
	public void SetupFlash(GameObject worldPrefab)
	{
		lightRangeObject = worldPrefab;
		lightObject = lightRangeObject.GetComponent<LightObject>();
		lightObject.rotationSourceTranform = playerMovement.TC.transform;
		// Matches the light's rotation to TC's current heading at once.
		lightObject.SetRotation_Immediate(playerMovement.TC.transform.eulerAngles.y);
		
		spotLight0 = lightObject.spotLight0;
		if(lightRangeObject != null)
		{
			spotLight0.range = lightObject.range;
		}
		flash.Add(lightRangeObject.transform);
		
		item_FlashLight = playerInfo.playerFlashInventory.itemContainer[0].item as Item_FlashLight;
	}
	
	public void Update_FlashLight()
	{
		if(playerInfo.stats.isFlashLightOn)
		{
			// Charge is divided by the item's maximum battery before the curve is sampled: 30 of
			// 100 samples the curve at 0.3.
			float intensity = lightObject.flashLightModifier.Evaluate(playerInfo.playerFlashInventory.itemContainer[0].value / item_FlashLight.maxBattery);
			spotLight0.intensity = intensity;
			
			HandleBattery();
		}
	}
	
	public void HandleBattery()
	{
		// Drains 0.4 charge per second, so a full battery of 100 lasts 250 seconds of light.
		playerInfo.playerFlashInventory.itemContainer[0].value -= Time.deltaTime * 0.4f;
		if(playerInfo.playerFlashInventory.itemContainer[0].value <= 0f)
		{
			playerInfo.playerFlashInventory.itemContainer[0].value = 0f;
			ToggleFlashLight(false);
			//Destroy when out of energy?
			if(lightObject.destoryOnOutOfEnergy)
			{
				Debug.Log("<color=red>Destroy flash!!!</color>");
				// The spent flashlight is used up. The light object is destroyed only once no spare
				// flashlights remain; otherwise the next one refills to full battery.
				StageManager.UI_control.Update_FlashLightCount(playerInfo.playerFlashInventory.itemContainer[0].count-1);			
				if(playerInfo.playerFlashInventory.itemContainer[0].count == 0)
				{
					flash.Remove(lightRangeObject.transform);
					Object.Destroy(lightRangeObject);
				}
				Item_FlashLight flashItem = playerInfo.playerFlashInventory.itemContainer[0].item as Item_FlashLight;
				if(playerInfo.playerFlashInventory.itemContainer[0].count > 0)
				{
					playerInfo.playerFlashInventory.itemContainer[0].value = flashItem.maxBattery;
				}
			}

		}
	}
	
	/// <summary>
	/// Turning on needs charge above zero. Otherwise it posts a chat warning and turns the light
	/// off. Every path that reaches the light sets the UI icon, the light object and isFlashLightOn
	/// together.
	/// </summary>
	public void ToggleFlashLight(bool flashOn)
	{
		if(lightRangeObject == null)
		{
			return;
		}
		
		if(flashOn)
		{
			if(playerInfo.playerFlashInventory.itemContainer[0].value > 0f)
			{
				StageManager.UI_control.Update_FlashLight(true);
				lightRangeObject.SetActive(true);
				lightObject.SetRotation_Immediate(playerMovement.TC.transform.eulerAngles.y);
				playerInfo.stats.isFlashLightOn = true;
			}
			else
			{
				StageManager.UI_control.playerChat.AddChat("Need to replace battery", Color.red);
				
				StageManager.UI_control.Update_FlashLight(false);
				lightRangeObject.SetActive(false);
				playerInfo.stats.isFlashLightOn = false;
			}
		}	
		else
		{
			StageManager.UI_control.Update_FlashLight(false);
			lightRangeObject.SetActive(false);
			playerInfo.stats.isFlashLightOn = false;
		}		
	}

	public void DestroyAllFlash()
	{
		// Entries whose objects are already destroyed compare equal to null and are skipped. The
		// list is then replaced, dropping every stale transform.
		foreach(Transform t in flash)
		{
			if(t != null)
			{
				Object.Destroy(t.gameObject);
			}
		}
		flash = new List<Transform>();
	}
	#endregion
}
