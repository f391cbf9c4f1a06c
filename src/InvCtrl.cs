/*
 * Drives an inventory panel in Unity. Awake finds its child widgets, Init fills the tab strip and
 * tab view from a PlayerInventory, and click, double-click and drag callbacks either move items
 * into gear slots through the UI manager or hand them to the tab view. After a change, the tab
 * view is rearranged and the total weight goes to both the local label and the manager. The isMove
 * flag is set during a move, and OnDragDrop or OnDragEnd calls that see it set skip their own
 * rearrange.
 */
using System.Collections.Generic;
using UnityEngine;

public class InvCtrl: MonoBehaviour {

	private UILabel title;
	private UISprite icon;
	private UILabel weight;
	private UIMgr uiManager;

	private TabStripCtrl tabStrip;
	private TabViewCtrl tabView;

	private bool isMove = false;

	/// <summary>
	/// Every path here must exist, and a UI_Contents object must be in the scene, or GetComponent
	/// is called on null and throws.
	/// </summary>
	void Awake(){
		title = transform.Find("UpperBar/Name").GetComponent<UILabel>();
		icon = transform.Find("UpperBar/Icon").GetComponent<UISprite>();

		weight = transform.Find("LowerBar/Weight").GetComponent<UILabel>();

		tabStrip = transform.Find("TabStrip").GetComponent<TabStripCtrl>();
		tabView = transform.Find("TabView").GetComponent<TabViewCtrl>();

		uiManager = GameObject.Find ("UI_Contents").GetComponent<UIMgr>();
	}

	public void Init(PlayerInventory playerInventory){
		// The panel is switched on while it is being filled and left hidden at the end, so Show is
		// needed to display it.
		gameObject.SetActive(true);
		tabStrip.Init(this);
		tabView.Init(this);
		tabStrip.Init(playerInventory);
		tabView.Init(playerInventory);
		title.text = playerInventory.inventoryName;
		icon.spriteName = playerInventory.inventoryIconName;
		UpdateWeight();
		gameObject.SetActive(false);
	}

	public void UpdateItem(ItemCtrl item){
		isMove = true;
		tabView.UpdateItem(item);
		isMove = false;
		tabView.Rearrange();
		UpdateWeight();
	}

	void UpdateWeight(){
		// "n2" gives two decimals with group separators, so 1234.5 shows as "1,234.50".
		weight.text = tabView.UpdateWeight().ToString ("n2");
		uiManager.UpdateWeight(tabView.UpdateWeight());
	}

	public void Show(){
		gameObject.SetActive(true);
	}

	public void Hide(){
		// Any drag in progress and the detail popup are closed before the panel goes away.
		DragItemCtrl.Cancel();
		ItemDetailCtrl.Hide();
		tabView.ResetHover();
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Parts move only if the manager allows installing. Weapons fill the main slot when it is
	/// empty and otherwise the sub slot.
	/// </summary>
	public void	OnRightClick(ItemCtrl item){
		isMove = true;
		if(item.category == Item.Category.Parts){
			if(uiManager.IsInstall()){
				uiManager.MoveToInstall(item);
			}
		}
		else if(item.category == Item.Category.Weapon){
			if(uiManager.IsWeaponEmpty()){
				uiManager.MoveToWeaponGear(item);
			}else{
				uiManager.MoveToWeaponSub(item);
			}
		}
		else{
			uiManager.MoveToTacticalGear(item);
		}
		isMove = false;
		tabView.Rearrange(item);
		UpdateWeight();
	}

	public void OnDoubleClick(ItemCtrl item){
		isMove = true;
		if(item.category == Item.Category.Weapon){
			uiManager.MoveToWeaponGear(item);
		}else if (item.category == Item.Category.FlashLight){
			uiManager.MoveToFlashGear(item);
		}else if (item.category == Item.Category.Wearable){
			uiManager.MoveToWearableGear(item);
		}else {
			// Parts, Misc and Basic_material do nothing on double-click. They clear isMove and
			// return before the rearrange.
			if(item.category == Item.Category.Parts){
				isMove = false;
				return;
			}
			if(item.category == Item.Category.Misc){
				isMove = false;
				return;
			}
			if(item.category == Item.Category.Basic_material){
				isMove = false;
				return;
			}
			item.UseItem();
		}
		isMove = false;
		tabView.Rearrange(item);
		UpdateWeight();
	}

	public void OnDragDrop(ItemCtrl item){
		// The item is used even while isMove is set. Only the rearrange is skipped.
		if(item.category == Item.Category.UsableInstant){
			item.UseItem();
		}
		if(isMove) return;
		tabView.Rearrange(item);
		UpdateWeight();
	}

	public void OnDragEnd(ItemCtrl item){
		if(isMove)return;
		tabView.Rearrange(item);
		UpdateWeight();
	}

	public void UpdateKeyItem(){
		tabView.UpdateKeyItem();
		UpdateWeight();
	}

	public void	OnTabClick(int index){
		tabView.SelectTab(index);
	}

	public void	OnTabChange(int index){
		tabStrip.ChangeTab(index);
	}

	public void Close(){
		uiManager.Close();
	}

	public void ShowInstall(InventoryItemCtrl item){
		uiManager.ShowInstall(item);
	}

	public List<ItemCtrl> GetRecycleList(){
		return tabView.GetRecycleList();
	}

	public int QueryItem(ItemContainer item){
		return tabView.QueryItem(item);
	}

	public void UpdateQty(string title, int qty){
		tabView.UpdateQty(title,qty);
	}

	public void Rearrange(){
		tabView.RearrangeAll();
	}

	public List<ItemCtrl> GetMaterialList(){
		return tabView.GetMaterialList();
	}
}
