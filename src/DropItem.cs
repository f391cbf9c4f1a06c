/*
 * Serializable description of a loot drop: what it gives, the amount range, the percent chance,
 * and an asset path or prefab to spawn.
 */
using UnityEngine;

[System.Serializable]
public class DropItem {

	public enum DropType{Credit, Material};
	public DropType dropType;
	
	public int minAmount;
	public int maxAmount;
	public int amount;
	
	public int chancePercentage;
	public string itemAssetPath;
	public GameObject prefab;
	
	/// <summary>
	/// Leaves amount at 0 and itemAssetPath null; only the other constructor rolls an amount.
	/// </summary>
	public DropItem()
	{
		dropType = DropType.Credit;
		minAmount = 10;
		maxAmount = 15;
		
		chancePercentage = 10;
	}
	
	
	public DropItem(DropType dropTypeSource, int minAmountSource, int maxAmountSource, int chancePercentageSource, string assetPath)
	{
		dropType = dropTypeSource;
		minAmount = minAmountSource;
		maxAmount = maxAmountSource;
		
		// Integer Random.Range excludes the maximum, so bounds 10 and 15 roll 10 to 14, and equal
		// bounds give the minimum.
		amount = UnityEngine.Random.Range(minAmount, maxAmount);
		
		chancePercentage = chancePercentageSource;
		itemAssetPath = assetPath;
	}
	
}
