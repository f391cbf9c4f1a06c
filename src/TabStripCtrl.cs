/*
 * Keeps a strip of child tabs in sync with one selected index, highlighting that tab and showing
 * its name in a label. Awake collects the tabs, Init(PlayerInventory) restores the saved
 * selection, and OnTabClick passes a new index on to the inventory, while ChangeTab only moves the
 * highlight.
 */
using UnityEngine;
using System.Collections.Generic;

public class TabStripCtrl : MonoBehaviour {


	InvCtrl inventory;
	List<TabCtrl> tabList;
	int selectedIndex;
	UILabel tabName;

	// Use this for initialization
	void Awake () {
		tabList = new List<TabCtrl>();
		
		TabCtrl[] childList = this.GetComponentsInChildren<TabCtrl>();

		foreach (TabCtrl child in childList) {
			tabList.Add (child);
		}

		tabName   = this.transform.Find ("TabNameBg/TabName").GetComponent<UILabel>();
	}

	public void Init(InvCtrl inventory) {
		this.inventory = inventory;
	}

	public void Init(PlayerInventory playerInventory) {
		selectedIndex = playerInventory.selectionIndex;
		SelectTab (selectedIndex);
	}
	
	public void OnTabClick(TabCtrl tab) {
		int index = tabList.IndexOf (tab);

		if (selectedIndex == index)
			return;	

		selectedIndex = index;
		SelectTab (selectedIndex);
		// Needs Init(InvCtrl) to have run first, or inventory is null.
		inventory.OnTabClick (selectedIndex);
	}

	void SelectTab(int index) {
		foreach (TabCtrl tab in tabList) {
			tab.Deselect ();
		}

		tabList [index].Select ();
		tabName.text = tabList [index].tabName;
	}

	public void ChangeTab(int index) {
		
		if (selectedIndex == index)
			return;

		selectedIndex = index;
		SelectTab (selectedIndex);
	}

}
