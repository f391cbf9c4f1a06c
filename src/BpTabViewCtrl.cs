/*
 * Holds the tab pages found among its children. Page 0 lists the equipped items of the shop
 * inventory, padded with empty placeholders, and page 1 lists the craft container's items.
 * Init(int) and SelectTab keep one page shown, tracked by selectedIndex.
 */
using UnityEngine;
using System.Collections.Generic;

public class BpTabViewCtrl : MonoBehaviour {

	private List<BpTabPageCtrl> pageList;

	private List<ItemContainer> shopList;

	private BlueprintCtrl blueprint;

	private int selectedIndex;
	
	/// <summary>
	/// Minimum number of rows on the first page, set each time the inventory is loaded.
	/// </summary>
	private int page;
	
	private void Awake() {
		this.pageList = new List<BpTabPageCtrl>();
		foreach(BpTabPageCtrl item in this.GetComponentsInChildren<BpTabPageCtrl>()) {
			this.pageList.Add(item);
		}

		this.shopList = new List<ItemContainer>();
	}

	public void Init(BlueprintCtrl blueprint) {
		this.blueprint = blueprint;
	}

	public void Init(int index) {
		this.selectedIndex = index;

		foreach (BpTabPageCtrl page in this.pageList) {
			page.Hide();
		}

		this.pageList[selectedIndex].Show();
	}
	
	public void Init(PlayerShopInventory inventory) {
		// slot
		this.page = 6;
		// clear
		this.shopList.Clear();

		// contains equiped item?
		foreach(ItemContainer item in inventory.itemContainer) {
			if(item.isEquiped == false) {
				continue;
			}
			
			this.shopList.Add(item);
		}

		// Example: with 2 equipped items, 4 empty placeholders are added for 6 rows; with 8
		// equipped, no padding happens and all 8 are listed.
		if (this.shopList.Count < this.page) {
			int numNotEquipedItems = this.page - this.shopList.Count;

            for (int i = 0; i < numNotEquipedItems; i++)
            {
				ItemContainer placeholder = new ItemContainer();
				placeholder.InitEmpty();

				this.shopList.Add(placeholder);
            }
            
		}

		// items
		this.pageList[0].Init(this.shopList);
	}

	public void Init(CraftContainer container) {
		this.pageList[1].Init(container.itemContainer);
	}

	public void SelectTab(int index) {
		// hide

		this.pageList[selectedIndex].Hide();

		// index

		this.selectedIndex = index;

		// show

		this.pageList[selectedIndex].Show();
	}
}
