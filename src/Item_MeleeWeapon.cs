using UnityEngine;

/// <summary>
/// A melee weapon item: its stats and model come from weapon.
/// </summary>
[System.Serializable]
public class Item_MeleeWeapon : Item
{
	public Velvelin.Weapon weapon;

	/// <summary>
	/// Used from the weapon slot, so it equips the weapon.
	/// </summary>
	public override void HandleDoubleClick(ItemCtrl control)
	{
		HandleEquip(control.itemInfo);
	}

	/// <summary>
	/// Gives the player a copy of the weapon model; Player_Weapon parents it to the hand.
	/// </summary>
	public override void HandleEquip(ItemContainer container)
	{
		Velvelin.Weapon copy = Instantiate(weapon);
		GameManager.playerMovement_Cache.player_Weapon.SetCurrentWeapon(copy, false);
	}

	/// <summary>
	/// The weapon left the weapon slot, so the player goes back to the fist.
	/// </summary>
	public void ForceFist(ItemContainer container)
	{
		GameManager.playerMovement_Cache.player_Weapon.SetCurrentWeapon(weapon, true);
	}
}
