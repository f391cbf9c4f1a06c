using UnityEngine;

/// <summary>
/// A flashlight item: the slot's value is its battery, up to maxBattery, and worldPrefab is the
/// light object it puts on the player.
/// </summary>
[System.Serializable]
public class Item_FlashLight : Item
{
	public float maxBattery;

	public GameObject worldPrefab;

	/// <summary>
	/// Used from the flash slot: a lit light is switched off, otherwise this flashlight is set up
	/// and switched on (an empty battery keeps it off).
	/// </summary>
	public override void HandleDoubleClick(ItemCtrl control)
	{
		Player_Flash flash = GameManager.playerMovement_Cache.player_Flash;

		if(GameManager.playerInfo_Cache.stats.isFlashLightOn)
		{
			flash.ToggleFlashLight(false);
			return;
		}

		HandleEquipOnly(control.itemInfo);
		flash.ToggleFlashLight(true);
	}

	/// <summary>
	/// Replaces the player's light object with a copy of worldPrefab without switching it on.
	/// </summary>
	public void HandleEquipOnly(ItemContainer container)
	{
		Player_Flash flash = GameManager.playerMovement_Cache.player_Flash;

		if(flash.lightRangeObject != null)
			Destroy(flash.lightRangeObject);

		flash.SetupFlash(Instantiate(worldPrefab));
	}
}
