/*
 * Drives a two-tab strip, with Private at index 0 and Public at index 1, stepped with left and
 * right arrow buttons. Each step clamps the index, hides the old tab, shows the new one and
 * notifies BlueprintCtrl so the page view follows. The arrow at either end is disabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class BpTabStripCtrl : MonoBehaviour {

	private UIButton left;

	private UIButton right;

	private List<BpTabCtrl> tabList;

	private BlueprintCtrl blueprint;

	private int selectedIndex;

	private void Awake() {
		this.left = this.transform.Find("Left").GetComponent<UIButton>();
		this.right = this.transform.Find("Right").GetComponent<UIButton>();

		this.tabList = new List<BpTabCtrl>();
		this.tabList.Add(this.transform.Find("Private").GetComponent<BpTabCtrl>());
		this.tabList.Add(this.transform.Find("Public").GetComponent<BpTabCtrl>());
	}

	public void Init(BlueprintCtrl blueprint) {
		this.blueprint = blueprint;
	}

	/// <summary>
	/// Resets all tabs and arrows without notifying BlueprintCtrl, so the caller must select the
	/// matching page itself.
	/// </summary>
	public void Init(int index) {
		this.selectedIndex = index;

		foreach (BpTabCtrl item in this.tabList) {
			item.Hide();
		}

		this.tabList[this.selectedIndex].Show();

		this.left.isEnabled = true;
		this.right.isEnabled = true;

		if(this.selectedIndex == 0) {
			this.left.isEnabled = false;
		} else if(this.selectedIndex == (this.tabList.Count - 1)) {
			this.right.isEnabled = false;
		}
	}

	/// <summary>
	/// Returns early when the index is unchanged, so a clamped click at either end neither redraws
	/// nor notifies.
	/// </summary>
	private void SelectTab(int index) {
		// same
		if (index == this.selectedIndex) {
			return;
		}

        // hide

        this.tabList[this.selectedIndex].Hide();
        
		// index
		this.selectedIndex = index;

		// show

        this.tabList[this.selectedIndex].Show();

		// send

		this.blueprint.OnSelectTab(this.selectedIndex);
	}
	
	public void OnLeftClick() {
		// index
		int index = this.selectedIndex;
		// Example: from index 1 this gives 0, which selects Private, enables Right and disables
		// Left; from 0 it is clamped back to 0.
		index--;
		
		if(index < 0) {
			index = 0;
		}

		// select
		this.SelectTab(index);

		// button

		this.right.isEnabled = true;

		if (index == 0) {
			this.left.isEnabled = false;
		}
	}
	
	public void OnRightClick() {
		// index
		int index = this.selectedIndex;
		index++;
		
		if(index > (this.tabList.Count - 1)) {
			index = this.tabList.Count - 1;
		}

		// select
		this.SelectTab(index);

		// button

		this.left.isEnabled = true;

		if (index == (this.tabList.Count - 1)) {
			this.right.isEnabled = false;
		}
	}

}
