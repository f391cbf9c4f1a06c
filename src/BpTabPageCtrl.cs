/*
 * Lists blueprint items in a scrollable grid. Init rebuilds the grid from the given containers.
 * Rearrange then packs filled items to the front, and Resize hides surplus empty slots and sizes
 * the scroll bar. The mouse wheel moves the scroll bar only while the pointer is over a blueprint
 * item.
 */
using UnityEngine;
using System.Collections.Generic;

public class BpTabPageCtrl : MonoBehaviour {
		
	// widget
	private UIGrid itemGrid;
	
	// attach
	private List<ItemCtrl> itemList;
	private ScrollBarCtrl scrollBar;
	
	// display Nr item here;
	private int page;
			
	private void Awake()
	{
		itemGrid = transform.Find("ScrollView/ItemGrid").GetComponent<UIGrid>();
		scrollBar = transform.Find("ScrollBar").GetComponent<ScrollBarCtrl>();
		page = 6; // default size 2 x 3
	}
	
	private void Update()
	{			
		// if current mouse over gameobject not container item, then return
		if (NGUITools.FindInParents<BlueprintItemCtrl>(UICamera.hoveredObject) == null) { return; }
	
		// check for scroll wheel
		float scroll = Input.GetAxis("Mouse ScrollWheel");			
		if (scroll != 0f) {
			if (scroll > 0f) 
			scrollBar.Up();
			else
			scrollBar.Down();
		}		
	}	
	
	
	public void Init(List<ItemContainer> bpList)
	{
		// destroy children
		Radical.DestroyChildren(itemGrid.transform);
		// Also unparents whatever the grid still lists as children, so only the items added below
		// are laid out.
		foreach (Transform child in itemGrid.GetChildList()) { child.parent = null; }
		
		itemList = new List<ItemCtrl>();
		
		// init item
		foreach (ItemContainer ct in bpList) {
			AddItem(ct);
		}
		
		Rearrange();
		
		scrollBar.Init();
		
		itemGrid.repositionNow = true;
	}		
	
	
	public void AddItem(ItemContainer item)
	{
		// BlueprintItemCtrl is stored in the ItemCtrl list, so it must derive from ItemCtrl.
		GameObject o = (GameObject)Instantiate(Resources.Load("BlueprintItem"));

		itemGrid.AddChild(o.transform);
		
		o.transform.localScale = Vector3.one;
		o.transform.localRotation = Quaternion.Euler(Vector3.zero);

		o.GetComponent<BlueprintItemCtrl>().AddItem(item);
		
		itemList.Add(o.GetComponent<BlueprintItemCtrl>());
	}
	
	
	public void Rearrange()
	{		
		// Packs filled items to the front in their current order while keeping the slot count: for
		// slots [A, empty, B] the temp list becomes [A, B, empty], and each slot is updated from
		// it.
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
	}
	
	
	private void Resize()
	{
		// resize item box
		
		int count = -1;
		
		// count ends as the index of the first empty slot, which after Rearrange equals the number
		// of filled items; with no empty slot it ends at Count - 1.
		foreach (ItemCtrl item in itemList) {
			count++;
			if (item.count == 0) { break; }
		}

		// hide zero item
		int hiddenCount = 0;
		// Counts the empty slots hidden past the first page of six.
		for (int i = page; i < itemList.Count; i++) {
			if (itemList[i].count == 0) { itemList[i].Hide(); hiddenCount++; }
		}
		
		// The scroll bar gets count when some empty slot past the sixth was hidden, otherwise
		// count + 1; e.g. nine slots with four filled hide slots 6 to 8, so the call is Adjust(4).
		if (hiddenCount > 0) { scrollBar.Adjust(count); }
		else { scrollBar.Adjust(count + 1); }
		
	}
	

	public void Show()
	{
		gameObject.SetActive(true);
	}
	
	
	public void Hide()
	{
		gameObject.SetActive(false);
	}
	
}
