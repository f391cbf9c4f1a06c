/// <summary>
/// A wearable item: its effectDescriiption names the wear sprites put on the player.
/// </summary>
[System.Serializable]
public class Item_Wearable : Item
{
	/// <summary>
	/// Used from the wearable slot, so it is put on.
	/// </summary>
	public override void HandleDoubleClick(ItemCtrl control)
	{
		HandleEquip(control.itemInfo);
	}

	public override void HandleEquip(ItemContainer container)
	{
		GameManager.playerMovement_Cache.player_Wear.SetupWearable(this);
	}
}
