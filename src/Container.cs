/*
 * Fills a container's slots with random loot during play, on top of the slot handling in
 * Inventory. GenerateItems first lets the base class size the slot list and empty unlocked slots.
 * It then rolls each unlocked slot against the tag bands and item curves held by GameManager. Once
 * a container has been filled in play mode it sets isRunTimeGenerated, and from then on later
 * generate, reset and post-load calls return without touching its contents.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class InteractingObject
{
	public GameObject go;
	public ObjectTip tip;
	public float distanceToPlayer;
	public bool canInteract;
	
	public InteractingObject()
	{
		go = null;
		distanceToPlayer = 0;
		canInteract =false;
	}
}

[System.Serializable]
[RequireComponent(typeof(ObjectTip))]
public class Container : Inventory
{
	public bool isRunTimeGenerated = false;

	public override void GenerateItems()
	{

		if(isRunTimeGenerated)
		{
			return;
		}

		base.GenerateItems();
		for(int i = 0; i < maxItemCount; i++)
		{
			if(!itemContainer[i].isLocked)
			{
				// A roll of 0 to 99 below overallChanceOfItem lets the slot try for an item, so a
				// value of 50 gives each unlocked slot even odds.
				if(UnityEngine.Random.Range(0,100) < overallChanceOfItem)
				{
					// The 0 to 101 roll is matched against the min/max bands from
					// CalculatePercentage; with weights 3 and 1 the bands are 0-75 and 76-101, so
					// a roll of 80 picks the second tag.
					int ran = UnityEngine.Random.Range(0,102);
					
					foreach(TagChance p in TagsChances)
					{
						if(ran >= p.min && ran <= p.max)
						{
							int indexID =  GameManager.itemTags.FindTag(p.tagName);
							
							if(indexID != -1)
							{
								if(GameManager.itemTags.Tags[indexID].Items.Count > 0)
								{
									string tmpAssetPath = GameManager.itemTags.Tags[indexID].Items[UnityEngine.Random.Range(0, GameManager.itemTags.Tags[indexID].Items.Count)];
									Item tmpItem = Resources.Load("Unity_Asset_Files/"+tmpAssetPath) as Item;

									// The hub difficulty with a small jitter, clamped to 0-1, is
									// the point on the item's levelCurve that gives its chance to
									// spawn.
									float difficultyMod = GameManager.LM_Cache.currentHub.difficulityLevel + UnityEngine.Random.Range(-0.005f,0.005f);
									difficultyMod = Mathf.Clamp01(difficultyMod);

									if(tmpItem != null)
									{
										if(tmpItem.levelCurve != null)
										{
											float modifier = tmpItem.levelCurve.Evaluate(difficultyMod);
											
											// A failed roll leaves the slot empty unless a later
											// tag's band also holds ran; break after a success
											// keeps it to one item per slot.
											if(UnityEngine.Random.Range(0f,1f) <= modifier)
											{
												itemContainer[i].assetPath = tmpAssetPath;
												itemContainer[i].count = 1;
												itemContainer[i].InitEmptySub();
												itemContainer[i].Load();

											//Random Components
												if (tmpItem.durability > 0) itemContainer[i].value = UnityEngine.Random.Range(tmpItem.durability*.5f, tmpItem.durability);
												if (tmpItem.maxStackable > 1) 
												{
													// The int overload of Range excludes its upper
													// bound, hence the +1: minGenerated 2 and
													// maxGenerated 5 give 2 to 5.
													int stackableCount = UnityEngine.Random.Range(tmpItem.minGenerated, tmpItem.maxGenerated+1);

													itemContainer[i].count = stackableCount;
												}
												if (tmpItem.itemName == "Credit")
												{
													itemContainer[i].value = Mathf.RoundToInt(UnityEngine.Random.Range(100, 500));
													itemContainer[i].additionalName = " [23E9B0]" + itemContainer[i].value.ToString() +"[-]";
												}
												break;
											}
										}
										else
										{
											Debug.LogWarning("Null Graph Found! : "+tmpItem.itemName);
										}
									}
									else
									{
										Debug.LogWarning("Null Item Found! : "+tmpAssetPath);
									}
								}
							}
						}
					}
				}
			}
		}

		// The flag is set only in play mode, so edit-mode runs can regenerate freely.
		if(Application.isPlaying)
		{
			isRunTimeGenerated = true;
		}
	}

	public override void ResetItems()
	{
		if(isRunTimeGenerated)
		{
			return;
		}
		base.GenerateItems();
	}

	private void Start()
	{
		//tip
		GetComponent<ObjectTip>().objectType = ObjectTip.ObjectType.Container;
	}


	public override void OnDeserialized()
	{
		base.OnDeserialized ();
		// When isRunTimeGenerated comes back true with the save, this returns at once and keeps
		// the loaded items.
		GenerateItems();
	}

}
[System.Serializable]
public class CraftContainer : Container
{
	public string craftName;
	public string craftIconName;
	public List <ItemContainer> resultContainer;
	public List <ItemContainer> materialContainer;
	public float craftTime = 3;

}
