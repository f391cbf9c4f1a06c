/// <summary>
/// A battery item: reloads a weapon of the same battery type with its first Effect_Value.
/// </summary>
[System.Serializable]
public class Item_Battery : Item
{
	public Velvelin.Weapon.BatteryType batteryType;

	public override void HandleDoubleClick(ItemCtrl control)
	{
		GameManager.playerMovement_Cache.player_Weapon.DoReload(control);
	}
}
