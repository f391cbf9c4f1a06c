using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A gun item: its stats and model come from gun, and its three part slots take the install types
/// in installSlotTypeList.
/// </summary>
[System.Serializable]
public class Item_GunWeapon : Item
{
	public List<Item.InstallType> installSlotTypeList;

	public Velvelin.Weapon gun;

	/// <summary>
	/// Used from the weapon slot, so it equips the gun.
	/// </summary>
	public override void HandleDoubleClick(ItemCtrl control)
	{
		HandleEquip(control.itemInfo);
	}

	/// <summary>
	/// Gives the player a copy of the gun model; Player_Weapon parents it to the hand. The slot's
	/// value is the gun's charge, which the player fires from.
	/// </summary>
	public override void HandleEquip(ItemContainer container)
	{
		Velvelin.Weapon weapon = Instantiate(gun);
		GameManager.playerMovement_Cache.BB_Ammo = (int)container.value;
		GameManager.playerMovement_Cache.player_Weapon.SetCurrentWeapon(weapon, false);
	}

	/// <summary>
	/// The gun left the weapon slot, so the player goes back to the fist.
	/// </summary>
	public void ForceFist(ItemContainer container)
	{
		GameManager.playerMovement_Cache.player_Weapon.SetCurrentWeapon(gun, true);
	}
}
