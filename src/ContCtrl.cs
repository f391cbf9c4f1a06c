/*
 * Shows one container's items in a scrollable grid and keeps filled items packed at the front
 * after every change. Init builds the slots once per container. A right-click hands an item to the
 * tactical gear through UIMgr and then repacks, while drag drop and drag end repack unless a
 * right-click move is in progress. Hide cancels any drag, hides item details and clears hover
 * state on every slot.
 */
using System.Collections.Generic;
using UnityEngine;

public class ContCtrl : MonoBehaviour
{	
	public GameObject itemPrefab;

	// widget
	private UIGrid itemGrid;
	
	
	private Container container;
	private List<ItemCtrl> itemList;
	
	// widget 
	private UILabel title;
	private UISprite icon;
	private ScrollBarCtrl scrollBar;
	
	private UIMgr uiManager;
	
	private bool isMove;
	
	
	// display Nr item here;
	private int page;
			
	private void Awake()
	{
		itemGrid = transform.Find("Bg/ScrollView/ItemGrid").GetComponent<UIGrid>();
		title = transform.Find("UpperBar/Name").GetComponent<UILabel>();
		icon = transform.Find("UpperBar/Icon").GetComponent<UISprite>();
		scrollBar = transform.Find("Bg/ScrollBar").GetComponent<ScrollBarCtrl>();
		uiManager = GameObject.Find("UI_Contents").GetComponent<UIMgr>();
		page = 6; // default size 2 x 3
	}
	private void Update()
	{			
		// if current mouse over gameobject not container item, then return
		if (NGUITools.FindInParents<ContainerItemCtrl>(UICamera.hoveredObject) == null) { return; }
	
		// check for scroll wheel
		float scroll = Input.GetAxis("Mouse ScrollWheel");			
		if (scroll != 0f) {
			if (scroll > 0f) 
			scrollBar.Up();
			else
			scrollBar.Down();
		}		
	}
		
	public void Init(Container container)
	{		
		// avoid same container loading
		if (this.container == container) { return; }	
	
		// Activating first makes Unity run Awake if it has not run yet, so the widget fields are
		// set before use; the panel is deactivated again at the end.
		gameObject.SetActive(true);
		
		this.container = container;
		
		// destroy children
		Radical.DestroyChildren(itemGrid.transform);
		foreach (Transform child in itemGrid.GetChildList()) { child.parent = null; }
		
		// set container name
		title.text = container.inventoryName;
		
		// set container icon
		icon.spriteName = container.inventoryIconName;
		
		itemList = new List<ItemCtrl>();
		
		// init item
		foreach (ItemContainer itemInfo in container.itemContainer) {
			AddItem(itemInfo);
		}
		
		itemGrid.repositionNow = true;
		
		Rearrange();
		
		scrollBar.Init();
		
		gameObject.SetActive(false);
	}		
	
	
	public void AddItem(ItemContainer item)
	{
		GameObject itemObj = (GameObject)Instantiate(itemPrefab);
		itemGrid.AddChild(itemObj.transform);
		
		itemObj.transform.localScale = Vector3.one;
		itemObj.transform.localRotation = Quaternion.Euler(Vector3.zero);

		itemObj.GetComponent<ContainerItemCtrl>().AddItem(item);
		
		itemList.Add(itemObj.GetComponent<ContainerItemCtrl>());
	}
	
	
	public void Show()
	{
		gameObject.SetActive(true);
	}
	
	public void Hide()
	{
		// cancel any drag and drop
		DragItemCtrl.Cancel();
		
		// hide item detail
		ItemDetailCtrl.Hide();
		
		// reset hover single item
		ResetHover();
		
		gameObject.SetActive(false);
	}
	
	
	public void OnRightClick(ItemCtrl item)
	{
		// While isMove is set, drag drop and drag end callbacks return early, so any fired during
		// the move leave the repacking to the single Rearrange call below.
		isMove = true;
		
		// move item to tactical gear
		uiManager.AddToTacticalGear(item);
				
		isMove = false;
		
		Rearrange(item);
	}
	
	
	public void OnDragDrop(ItemCtrl item)
	{
		if (isMove) { return; }
		
		Rearrange(item);
	}
	
	
	public void OnDragEnd(ItemCtrl item)
	{
		if (isMove) { return; }
		
		Rearrange(item);
	}

	
	/// <summary>
	/// The item argument is not used; every slot is repacked.
	/// </summary>
	public void Rearrange(ItemCtrl item)
	{
		Rearrange();
	}
	
	
	/// <summary>
	/// Moves filled items to the front in order, e.g. [A, empty, B] becomes [A, B, empty], then
	/// resizes and resumes every slot.
	/// </summary>
	public void Rearrange()
	{
		Pause();
	
		List<ItemContainer> temp = new List<ItemContainer>();		
		for (int i = 0; i < itemList.Count; i++) {
			ItemContainer tempItem = new ItemContainer();
			tempItem.InitEmpty();
			temp.Add(tempItem);
		}

		int j = 0;
		foreach (ItemCtrl ctrl in itemList) {
			if (ctrl.count == 0) { continue; }
			temp[j].Copy(ctrl.itemInfo);
			j++;
		}

		
		for (int i = 0; i < itemList.Count; i++) {
			itemList[i].UpdateItem(temp[i]);
		}
		
		Resize();
		
		Resume();
	}
	
	
	private void Resize()
	{
		// resize item box
		
		int count = -1;
		
		// count ends at the index of the first empty slot, or at Count - 1 when none is empty.
		foreach (ItemCtrl item in itemList) {
			count++;
			if (item.count == 0) { break; }
		}
		
		// hide zero item
		for (int i = page; i < itemList.Count; i++) {
			if (itemList[i].count == 0) { itemList[i].Hide(); }
		}
		
		// The first empty slot is shown again even when it lies past the first six; e.g. ten slots
		// with seven filled hide slots 7 to 9, reshow slot 7 and adjust the scroll bar to 8.
		if (count >= page && count < itemList.Count) {
			itemList[count].Show();		
		}
		
		scrollBar.Adjust(count + 1);
	}

	
	private void Pause()
	{
	}
	
	
	private void Resume()
	{
		foreach (ItemCtrl item in itemList) { item.Resume(); }
	}
	
	
	private void ResetHover()
	{
		// itemList is null until Init has run, and Hide may be called before that.
		if (itemList == null) { return; }
		foreach (ItemCtrl item in itemList) { item.ResetHover(); }
	}
	

	
}
