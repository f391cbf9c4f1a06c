/*
 * Holds an inventory as a list of item slots whose number follows the Size setting, plus a list of
 * tags with drop weights. GenerateItems builds or resizes the slot list, emptying unlocked slots
 * and keeping locked ones. CalculatePercentage turns the tag weights into contiguous integer
 * bands, which Container rolls against. OnDeserialized reloads every slot after a save has been
 * loaded.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Inventory : MonoBehaviour
{
	public string inventoryName;
	public string inventoryIconName;
	public enum ContainerSize{Tiny = 0, Small=1, Medium=2, Large=3, ExtraLarge=4, Single = -1}

	public ContainerSize Size = ContainerSize.Tiny;

	public List <ItemContainer> itemContainer;
	public int maxItemCount;

	public float weightTotal;

	public float maxWeight = 88.2f;

	public int overallChanceOfItem = 50;
	public List <TagChance> TagsChances;

	//For iteration
	[System.Serializable]
	public class TagChance
	{
		public string tagName;
		public float chance;
		public int min;
		public int max;
		public int percentage;

		public TagChance(string name)
		{
			this.tagName = name;
			this.chance = 0;
			this.min = 0;
			this.max = 0;
			this.percentage = 0;
		}
		public TagChance()
		{

			tagName = string.Empty;
			chance =0;
			min=0;
			max=0;
			percentage=0;
		}
	}

	public void Awake()
	{
		// Guarantees a list for FindTag, AddTag and RemoveTag to work on.
		if(TagsChances == null)
		{
			TagsChances = new List<TagChance>();
		}

		if(LevelSerializer.IsDeserializing)
			return;
	}
	public void HandleSelection(int index)
	{

	}

	public void CalculateMaxItemCount()
	{
		if(Size != ContainerSize.Single)
			maxItemCount = ((int)Size+1) *6;
		else
		{
			maxItemCount = 1;
		}
	}

	public virtual void CalculateTotalWeight()
	{
		weightTotal = 0;
		foreach(ItemContainer itemCon in itemContainer)
		{
			//item container
			weightTotal +=itemCon.item.weight * itemCon.count;
		}
	}

	public virtual void GenerateItems()
	{
		CalculateMaxItemCount();
		
		//for the first time creation
		if(itemContainer == null)
		{
			itemContainer = new List<ItemContainer>();
			
			for(int i = 0; i < maxItemCount; i++)
			{
				ItemContainer tmp = new ItemContainer();
				tmp.InitEmpty();
				itemContainer.Add(tmp);
			}
		}
		else //add more if there are new slot available
		{
			// Slots past the old list are appended empty and unlocked slots are cleared; locked
			// slots keep their item but get a fresh sub list when it is missing or does not hold
			// exactly three entries.
			for(int i = 0; i < maxItemCount; i ++)
			{
				if(i >= itemContainer.Count)
				{
					ItemContainer tmp = new ItemContainer();
					tmp.InitEmpty();
					itemContainer.Add(tmp);
				}
				else if(!itemContainer[i].isLocked)
				{
					itemContainer[i].InitEmpty();
				}
				else
				{
					if(itemContainer[i].itemContainerSub == null)
					{
						itemContainer[i].InitEmptySub();
					}
					if(itemContainer[i].itemContainerSub.Count != 3)
					{
						itemContainer[i].InitEmptySub();
					}
				}
			}
		}
		
		// Trims slots past the new size, locked ones included: an 18-slot list shrunk to Tiny
		// loses 12, and a list already at size loses none.
		itemContainer.RemoveRange(maxItemCount, itemContainer.Count - maxItemCount);

		if(TagsChances == null)
		{
			TagsChances = new List<TagChance>();
		}
	}

	public virtual void ResetItems()
	{

	}

	public int FindTag(string tagName)
	{
		// Returns the index of the first tag with this name, or -1 when none matches.
		foreach(TagChance tag in TagsChances)
		{
			if(tag.tagName == tagName)
			{
				return TagsChances.IndexOf(tag);
			}
		}
		return -1;
	}

	public void AddTag(string tag)
	{
		if(string.IsNullOrEmpty(tag))
		{
			return;
		}

		int index = FindTag(tag);
		// Empty and duplicate names are ignored.
		if(index == -1)
		{
			TagsChances.Add(new TagChance(tag));
		}
	}
	public void RemoveTag(string tag)
	{
		int index = FindTag(tag);
		if(index != -1)
		{
			TagsChances.RemoveAt(index);
		}
	}
	public void CalculatePercentage()
	{
		float drops = 0;
		foreach(TagChance t in TagsChances)
		{
			drops += t.chance;
		}
		foreach(TagChance t in TagsChances)
		{
			// Each weight becomes a truncated whole percentage of the total, so weights 1, 1 and 1
			// give 33 each.
			float tPercent = (t.chance/drops) * 100;
			t.percentage = (int)tPercent;
		}
		
		int prevMax = 0;
		foreach(TagChance t in TagsChances)
		{
			// The bands follow on without overlap: 33, 33 and 33 become 0-33, 34-67 and 68-101.
			t.min = prevMax;
			t.max = prevMax + t.percentage;
			prevMax = t.max+1;
		}
	}

	public virtual void OnDeserialized()
	{
		// Looks the GameManager object up by name, then calls Load on each slot before raising
		// isSaveGameStatsLoaded.
		GameManager gm = GameObject.Find("GameManager").GetComponent<GameManager>();
		foreach(ItemContainer container in itemContainer)
		{
			container.Load();
		}

		gm.isSaveGameStatsLoaded = true;
	}

}
