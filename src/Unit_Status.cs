using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A unit's health and life, and the items it drops when it dies. The unit's OnHit mirrors its
/// health here; the first frame health is at or below zero the unit's OnDeath runs, once.
/// </summary>
[System.Serializable]
public class Unit_Status : MonoBehaviour
{
	public float health = 100;
	public bool isAlive = true;

	public List<DropItem> dropItems = new List<DropItem>();

	void Update()
	{
		if (isAlive && health <= 0)
		{
			isAlive = false;

			UnitAIBase unitAIBase = GetComponent<UnitAIBase>();
			if (unitAIBase != null)
				unitAIBase.OnDeath();
		}
	}

	public void AddItem(DropItem item)
	{
		dropItems.Add(item);
	}

	/// <summary>
	/// Each drop rolls its chance and, when it comes up, leaves its pickup prefab at position,
	/// holding amount of the item at itemAssetPath in the first slot of the container it holds.
	/// </summary>
	public void DropItemNow(Vector3 position)
	{
		foreach (DropItem dropItem in dropItems)
		{
			if (dropItem.prefab == null || Random.Range(0, 100) >= dropItem.chancePercentage)
				continue;

			GameObject pickup = (GameObject)Instantiate(dropItem.prefab, position, dropItem.prefab.transform.rotation);
			pickup.name = dropItem.prefab.name;
			// Placed beside the unit, so it is saved with the scene after the dead body is removed.
			pickup.transform.parent = transform.parent;

			Container container = pickup.GetComponentInChildren<Container>();
			if (container != null && container.itemContainer != null && container.itemContainer.Count > 0 && !string.IsNullOrEmpty(dropItem.itemAssetPath))
			{
				container.itemContainer[0].Init(dropItem.itemAssetPath, Mathf.Max(1, dropItem.amount));
				// Keeps the drop from being replaced by a random fill after loading.
				container.isRunTimeGenerated = true;
			}
		}
	}
}
