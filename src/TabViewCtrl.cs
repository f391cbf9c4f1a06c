/*
 * Shows one of several child pages of inventory items at a time and fans inventory-wide queries
 * out across all pages. Awake collects the pages in child order, Init(PlayerInventory) gives each
 * page its part of the player's inventory and shows the saved selection, and SelectTab swaps the
 * visible page. Weight, counts, quantities and recycle items are summed or gathered over every
 * page.
 */
using UnityEngine;
using System.Collections.Generic;

public class TabViewCtrl : MonoBehaviour {

	List<TabPageCtrl> pageList;
	int selectedIndex;

	InvCtrl inventory;

	List<ItemCtrl> recycleList;

	// Use this for initialization
	void Awake () {
	
		pageList = new List<TabPageCtrl>();
		
		TabPageCtrl[] childList = this.GetComponentsInChildren<TabPageCtrl>();
		
		foreach (TabPageCtrl child in childList) {
			pageList.Add (child);
		}

		recycleList = new List<ItemCtrl>();

	}
	
	public void Init(InvCtrl inventory) {
		this.inventory = inventory;
	}

	public void Init(PlayerInventory playerInventory) {
		// Pages are indexed by child order, so at least six children are needed here;
		// UpdateAmmoItem, UpdateKeyItem and GetMaterialList assume the same positions.
		pageList[0].Init(playerInventory.playerInventory_Equipment);
		
		pageList[1].Init(playerInventory.playerInventory_Medic);
		
		pageList[2].Init(playerInventory.playerInventory_Food);
		
		pageList[3].Init(playerInventory.playerInventory_Misc);

		pageList[4].Init(playerInventory.playerInventory_Material);

		pageList[5].Init(playerInventory.playerInventory_Key);

		InitTab (playerInventory.selectionIndex);
	}

	void InitTab(int index) {
		this.selectedIndex = index;

		foreach (TabPageCtrl page in pageList) {
			page.Hide();
		}
		pageList[selectedIndex].Show();
	}

	public void SelectTab(int index) {
		
		// Exactly one page is shown after InitTab, so only the previous page needs hiding.
		if (selectedIndex == index)
			return;
		
		pageList [selectedIndex].Hide ();
		
		selectedIndex = index;
		
		pageList [selectedIndex].Show ();
	}

	public void UpdateItem(ItemCtrl item) {

		foreach (TabPageCtrl page in pageList) {
			// The first page whose category matches gets the item; the inventory is told and the
			// page made visible before it updates, and an item no page matches is ignored.
			if (page.CheckCategory(item.category)) {
				inventory.OnTabChange(pageList.IndexOf(page));
				this.SelectTab (pageList.IndexOf(page));
				
				page.UpdateItem (item);
				break;
			}
		}

	}

	public float UpdateWeight() {
		
		float totalWeight = 0;
		
		foreach (TabPageCtrl page in pageList) {
			totalWeight += page.UpdateWeight();				
		}

		return totalWeight;
	}

	public void UpdateAmmoItem() {
		pageList [0].UpdateAmmoItem ();
	}

	public void UpdateKeyItem() {
		pageList [5].UpdateKeyItem ();
	}

	public void Rearrange() {
		pageList [selectedIndex].Rearrange ();
	}

	public void Rearrange(ItemCtrl item) {
		pageList [selectedIndex].Rearrange (item);
	}

	public List<ItemCtrl> GetRecycleList() {
	
		// The same list is reused, so a list returned earlier is overwritten by the next call.
		recycleList.Clear ();

		foreach (TabPageCtrl page in pageList) {
			foreach (ItemCtrl item in page.GetRecycleList()) {
				recycleList.Add (item);
			}
		}
		return recycleList;
	}

	public int QueryItem(ItemContainer item) {
	
		int count = 0; 

		foreach (TabPageCtrl page in pageList) {
			count += page.QueryItem(item);
		}
		
		return count;
	}

	public void UpdateQty(string title, int qty) {
		
		foreach (TabPageCtrl page in pageList) {
			page.UpdateQty (title, qty);
		}
	}

	public void RearrangeAll() {
		
		foreach (TabPageCtrl page in pageList) {
			page.Rearrange (-1);
		}
	}

	public List<ItemCtrl> GetMaterialList() {
		return pageList [4].GetMaterialList ();
	}

	public void ResetHover() {
		pageList [selectedIndex].ResetHover ();
	}
}
