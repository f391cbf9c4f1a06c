/*
 * Groups the player's item categories, each its own Inventory, on one component. Under the class's
 * DoNotSerializePublic attribute, selectionIndex is the only member marked SerializeThis. Each
 * category class adds a scrollPos for its list and overrides CalculateTotalWeight only to call the
 * base sum. PlayerInventory_Key also turns its filled slots into a list of item names.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
[DoNotSerializePublic]
public class PlayerInventory : MonoBehaviour
{
	public string inventoryName;
	public string inventoryIconName;

	[SerializeThis]
	public int selectionIndex;

	public PlayerInventory_Equipment playerInventory_Equipment;

	public PlayerInventory_Food playerInventory_Food;

	public PlayerInventory_Misc playerInventory_Misc;

	public PlayerInventory_Medic playerInventory_Medic;

	public PlayerInventory_Material playerInventory_Material;

	public PlayerInventory_Key playerInventory_Key;

}

[System.Serializable]
public class PlayerWeaponInventory : Inventory
{

}
[System.Serializable]
public class PlayerSubWeaponInventory : Inventory
{
	
}
[System.Serializable]
public class PlayerTacticalInventory : Inventory
{
	public override void CalculateTotalWeight()
	{
		base.CalculateTotalWeight ();
	}
}
[System.Serializable]
public class PlayerWearableInventory : Inventory
{
}
[System.Serializable]
public class PlayerInventory_Misc : Inventory
{
	public float scrollPos = 0;
	public override void CalculateTotalWeight()
	{
		base.CalculateTotalWeight ();
	}
}
[System.Serializable]
public class PlayerInventory_Food : Inventory
{
	public float scrollPos = 0;
	public override void CalculateTotalWeight()
	{
		base.CalculateTotalWeight ();
	}
}

[System.Serializable]
public class PlayerInventory_Equipment : Inventory
{
	public float scrollPos = 0;
	public override void CalculateTotalWeight()
	{
		base.CalculateTotalWeight ();
	}
}
[System.Serializable]
public class PlayerInventory_Medic : Inventory
{
	public float scrollPos = 0;
	public override void CalculateTotalWeight()
	{
		base.CalculateTotalWeight ();
	}
}

[System.Serializable]
public class PlayerInventory_Material : Inventory
{
	public float scrollPos = 0;
	public override void CalculateTotalWeight()
	{
		base.CalculateTotalWeight ();
	}
}

[System.Serializable]
public class PlayerInventory_Key : Inventory
{
	public float scrollPos = 0;
	public List <string> _keys;
	public override void CalculateTotalWeight()
	{
		base.CalculateTotalWeight ();
	}

	/// <summary>
	/// The names of the key cards held, read by metro doors and the key-card panel.
	/// </summary>
	public void UpdateKeys()
	{
		// Takes the item name of each slot with a positive count, so those slots must have their
		// item loaded; two slots holding the same item give its name twice.
		_keys = itemContainer.FindAll(c => c.count > 0).ConvertAll(c => c.item.itemName);
	}
}

[System.Serializable]
public class PlayerFlashInventory : Inventory
{
	
}

[System.Serializable]
public class PlayerShopInventory : Inventory
{
	
}

[System.Serializable]
public class PlayerResearchInventory : Inventory
{
	public float researchTime = 0;
}
