/*
 * Builds and manages one scrollable page of InventoryItemCtrl slots for an Inventory, creating one
 * slot per container from the "InventoryItem" resource. It sets each slot's accepted categories
 * from the inventory's runtime type name. After changes, Rearrange packs the non-empty items to
 * the front. Resize then hides the surplus empty slots beyond the first `page` slots and sizes the
 * scroll bar. Other code routes item moves, quantity deductions and lookups through the page,
 * which forwards them to its slots in grid order.
 */
using System.Collections.Generic;
using UnityEngine;

public class TabPageCtrl : MonoBehaviour
{
	#region Variables
	private UIGrid itemGrid;

	private Inventory inventory;
	private List<InventoryItemCtrl> itemList;

	private ScrollBarCtrl scrollBar;

	private int page;

	/// <summary>
	/// Reused buffers: the lists returned by GetRecycleList and GetMaterialList are cleared and
	/// refilled on each call.
	/// </summary>
	private List<ItemCtrl> recycleList;

	private List<ItemCtrl> materialList;
	#endregion
	
	#region Radical Stuff
	private static Dictionary<string, int> ri;
	#endregion
	
	#region Private Methods
	private void Awake()
	{
		itemGrid = transform.Find("ScrollView/ItemGrid").GetComponent<UIGrid>();
		scrollBar = transform.Find("ScrollBar").GetComponent<ScrollBarCtrl>();
		
		// Number of leading slots that Resize never hides.
		page = 6;
		
		recycleList = new List<ItemCtrl>();			
		materialList = new List<ItemCtrl>();
	}
	
	private void Update()
	{
		// The wheel scrolls only while the pointer is over one of this page's slots.
		if(NGUITools.FindInParents<InventoryItemCtrl>(UICamera.hoveredObject) == null)
			return;
		
		var wheel = Input.GetAxis("Mouse ScrollWheel");
		
		if(wheel != 0)
		{
			if(wheel > 0)	
				scrollBar.Up();
			else
				scrollBar.Down();
		}
	}
	#endregion
	
	#region Public Methods
	public void Init(Inventory inventory)
	{
		// For the same inventory, the existing slots are rebound in order, one per container, with
		// no new objects created.
		if(this.inventory == inventory)
		{
			var i = 0;
			foreach(var item in inventory.itemContainer)
			{
				itemList[i].AddItem(item);
				i++;
			}
		}
		else
		{
			this.inventory = inventory;
			
			Radical.DestroyChildren(itemGrid.transform);
			
			// Detaching the old children keeps them out of the grid even if they are still alive
			// this frame.
			foreach(var item in itemGrid.GetChildList())
				item.parent = null;
				
			itemList = new List<InventoryItemCtrl>();
				
			foreach(var item in inventory.itemContainer)
				AddItem(item);
			
			AddCategory();
			
			var invCtrl = GetComponentInParent<InvCtrl>();
			
			foreach(var inventoryItemCtrl in itemList)
				inventoryItemCtrl.Init(invCtrl);
		}
		
		UpdateCapacity();
		UpdateWeight();
		
		itemGrid.repositionNow = true;
	}
	
	private void UpdateCapacity()
	{
		Rearrange();
		scrollBar.Init();
	}
	
	public float UpdateWeight()
	{
		var weight = 0f;
		
		foreach(var item in itemList)
			weight += item.GetTotalWeight();

		return weight;
	}
	
	public void AddItem(ItemContainer item)
	{
		var go = (GameObject) Instantiate(Resources.Load("InventoryItem"));
		itemGrid.AddChild(go.transform);
		go.transform.localScale = Vector3.one;
		go.transform.localRotation = Quaternion.Euler(Vector3.zero);
		go.GetComponent<InventoryItemCtrl>().AddItem(item);
		
		itemList.Add(go.GetComponent<InventoryItemCtrl>());
	}
	
	private void AddCategory()
	{
		// Matches on the runtime class name; any other inventory type gets no categories added.
		switch(inventory.GetType().ToString())
		{
			case "PlayerInventory_Equipment":
					
				foreach(var item in itemList)
				{
					item.AddCategory(Item.Category.Weapon);
					item.AddCategory(Item.Category.Ammo);
					item.AddCategory(Item.Category.FlashLight);
					item.AddCategory(Item.Category.Parts);
					item.AddCategory(Item.Category.Usable);
					item.AddCategory(Item.Category.Wearable);
				}
				
				break;
			
			
			case "PlayerInventory_Medic":
				
				foreach(var item in itemList)
				{
					item.AddCategory(Item.Category.Medic);
				}
				
				break;
			
			
			case "PlayerInventory_Food":
					
				foreach(var item in itemList)
				{
					item.AddCategory(Item.Category.Food);
					item.AddCategory(Item.Category.Drink);
				}
			
				break;
				
				
			case "PlayerInventory_Misc":
				
				foreach(var item in itemList)
				{
					item.AddCategory(Item.Category.Misc);
				}
				
				break;
			
			
			case "PlayerInventory_Material":
				
				foreach(var item in itemList)
				{
					item.AddCategory(Item.Category.Basic_material);
				}
					
				break;
				
				
			case "PlayerInventory_Key":
				
				foreach(var item in itemList)
				{
					item.AddCategory(Item.Category.Key);
					item.AddCategory(Item.Category.UsableInstant);
				}
				
				break;
		}
	}
	
	/// <summary>
	/// True if any slot on the page accepts the category.
	/// </summary>
	public bool CheckCategory(Item.Category category)
	{
		foreach(var item in itemList)
			if(item.CheckCategory(category))
				return true;
				
		return false;
	}
	
	/// <summary>
	/// Routes an item into this page like a drop. First it tops up same-title stacks that are not
	/// full, stopping once the source is empty. Then it tries only the first empty slot; if that
	/// slot rejects the category, the rest of the item stays in the source.
	/// </summary>
	public void UpdateItem(ItemCtrl itemCtrl)
	{
		//STACKABLE
		foreach(InventoryItemCtrl item in itemList)
		{
			if(item.title == itemCtrl.title)
			{
				if(item.count == item.maxCount)
					continue;
				
				itemCtrl.OnMoveStart();
				item.OnDragDrop(itemCtrl);
				
				if(itemCtrl.count == 0)
					return;
			}
		}
		
		//BLANK
		foreach(var item in itemList)
		{
			if(item.count == 0)
			{	
				if(item.CheckCategory(itemCtrl.category))
				{
					itemCtrl.OnMoveStart();
					item.OnDragDrop(itemCtrl);
				}
				
				break;
			}
		}
	}
	
	public void Show()
	{
		gameObject.SetActive(true);
	}
	
	public void Hide()
	{
		gameObject.SetActive(false);
	}
	
	public void UpdateAmmoItem()
	{
		foreach(var item in itemList)
		{
			if(item.category == Item.Category.Ammo)
			{
				if(item.UpdateItem())
				{
					Rearrange(item);
					break;
				}
			}
		}	
	}
	
	public void UpdateKeyItem()
	{
		foreach(var item in itemList)
		{
			if(item.category == Item.Category.Key)
			{
				if(item.UpdateItem())
				{
					Rearrange(item);
					break;
				}
			}
		}	
	}
	
	/// <summary>
	/// The argument is ignored; the page is always rearranged as a whole.
	/// </summary>
	public void Rearrange(ItemCtrl item)
	{
		Rearrange();
	}
	
	public void Rearrange(int index)
	{
		Rearrange();
	}
	
	/// <summary>
	/// Compaction: slots [A, empty, B] become [A, B, empty], so all filled slots form a prefix of
	/// the list.
	/// </summary>
	public void Rearrange()
	{
		Pause();

		//CREATE TEMP
		var tempItemList = new List<ItemContainer>();

		for(var i = 0; i < itemList.Count; i++)
		{
			var temp = new ItemContainer();
			temp.InitEmpty();
			tempItemList.Add(temp);
		}

		//REARRANGE
		var index = 0;
		foreach(var item in itemList)
		{			
			if(item.count == 0)
				continue;
			
			// Copies the container, because the slots are overwritten in the next steps.
			tempItemList[index].Copy(item.itemInfo);
			index++;
		}

		//COPY
		Copy();
		
		//RELOAD
		for(var i = 0; i < itemList.Count; i++)
		{
			itemList[i].UpdateItem(tempItemList[i]);
		}
		
		Resize();
		Resume();
	}
	
	/// <summary>
	/// last is the index of the first empty slot, or Count-1 if none is empty. With page 6, 10
	/// slots and 7 filled, last is 7; slots 7 to 9 are hidden, slot 7 is shown again as a drop
	/// target, and the scroll bar gets 8.
	/// </summary>
	private void Resize()
	{
		var last = -1;
		
		foreach(var item in itemList)
		{						
			last++;
			
			if(item.count == 0)
				break;
		}
		
		for(var j = page; j < itemList.Count; j++)
		{
			if(itemList[j].count == 0)
			{
				itemList[j].Hide();
			}
		}
		
		if(last >= page && last < itemList.Count)
		{
			itemList[last].Show();
		}
		
		scrollBar.Adjust(last + 1);
	}
	
	public List<ItemCtrl> GetRecycleList()
	{
		recycleList.Clear();
		
		foreach(InventoryItemCtrl item in itemList)
		{
			if(item.IsRecycle())
			{
				recycleList.Add(item);
			}
		}
		
		return recycleList;
	}
	
	public int QueryItem(ItemContainer query)
	{
		var count = 0;
		
		foreach(InventoryItemCtrl item in itemList)
		{
			count += item.QueryItem(query);
		}
		
		return count;
	}
	
	/// <summary>
	/// Deducts qty from same-title slots in grid order. With slots of 3 and 5 and qty 4, the first
	/// slot drops to 0 and the second to 4.
	/// </summary>
	public void UpdateQty(string title, int qty)
	{
		foreach(InventoryItemCtrl item in itemList)
		{
			if(item.title == title)
			{
				if(item.count < qty)
				{
					qty -= item.count;
					item.UpdateCount(0);
				}
				else
				{
					item.UpdateCount(item.count -qty);
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Stops at the first empty slot, relying on Rearrange having packed the filled slots to the
	/// front.
	/// </summary>
	public List<ItemCtrl> GetMaterialList()
	{
		materialList.Clear();
		
		foreach(InventoryItemCtrl item in itemList)
		{
			if(item.count == 0)
				break;
			
			materialList.Add(item);
		}
		
		return materialList;
	}
	
	/// <summary>
	/// Copies the slot state of the k-th non-empty slot into slot k through the virtual
	/// ItemCtrl.Copy, before the containers are reloaded.
	/// </summary>
	private void Copy()
	{
		var tempList = new List<ItemCtrl>();
		
		foreach(InventoryItemCtrl item in itemList)
		{
			if(item.count == 0)
				continue;
			
			tempList.Add(item);
		}
		
		for(var i = 0; i < tempList.Count; i++)
		{
			itemList[i].Copy(tempList[i]);
		}
	}
	
	private void Pause()
	{
	}
	
	/// <summary>
	/// Lets each slot re-show or hide its hover details after the rearrangement.
	/// </summary>
	private void Resume()
	{
		foreach(InventoryItemCtrl item in itemList)
		{
			item.Resume();
		}
	}
	
	public void ResetHover()
	{
		foreach(InventoryItemCtrl item in itemList)
		{
			item.ResetHover();
		}
	}
	#endregion
}
