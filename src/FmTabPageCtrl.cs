/*
 * Shows formula entries in a scrolling grid. Init rebuilds one FormularItem per container, moves
 * filled entries to the front, hides surplus empty ones and resets the scroll bar. The mouse wheel
 * scrolls only while the pointer is over a formula entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class FmTabPageCtrl : MonoBehaviour
{
	private UIGrid itemGrid;
	private List<ItemCtrl> itemList;
	private ScrollBarCtrl scrollBar;
	
	private int page;
	
	void Awake()
	{
		itemGrid = transform.Find("ScrollView/ItemGrid").GetComponent<UIGrid>();
		scrollBar = transform.Find("ScrollBar").GetComponent<ScrollBarCtrl>();
		page = 6;
	}
	
	void Update()
	{
		if (NGUITools.FindInParents<FormularItemCtrl>(UICamera.hoveredObject) ==  null) {
			return;
		}
		
		float axis = Input.GetAxis("Mouse ScrollWheel");
		if (axis != 0f) {
			if (axis > 0f) {
				scrollBar.Up();
			} else {
				scrollBar.Down();
			}
		}
	}
	
	public void Init(List<ItemContainer> fmList)
	{
		Radical.DestroyChildren(itemGrid.transform);
		foreach (Transform t in itemGrid.GetChildList()) {
			t.parent = null; //必须的，不然DestroyChildren只能延迟删除
		}
		
		itemList = new List<ItemCtrl>();
		foreach (ItemContainer item in fmList) {
			AddItem(item);
		}
		
		Rearrange();
		
		scrollBar.Init();
		itemGrid.repositionNow = true;
	}
		
	public void AddItem(ItemContainer item)
	{
		GameObject go = (GameObject)Instantiate(Resources.Load("FormularItem"));
		itemGrid.AddChild(go.transform);
		go.transform.localScale = Vector3.one;
		go.transform.localRotation = Quaternion.Euler(Vector3.zero);
		go.GetComponent<FormularItemCtrl>().AddItem(item);
		// The FormularItemCtrl is stored in a List<ItemCtrl>, so FormularItemCtrl has to derive
		// from ItemCtrl.
		itemList.Add(go.GetComponent<FormularItemCtrl>());
	}
	
	/// <summary>
	/// Keeps the filled entries' order and pushes them to the front. For example, counts of [a, 0,
	/// b] become [a, b, empty].
	/// </summary>
	public void Rearrange()
	{
		List<ItemContainer> tempList = new List<ItemContainer>();
		for (int index = 0; index < itemList.Count; index++) {
			ItemContainer temp = new ItemContainer();
			temp.InitEmpty();
			tempList.Add(temp);
		}
		
		int tempOffset = 0;
		foreach (ItemCtrl item in itemList) {
			if (item.count == 0) {
				continue;
			}
			
			tempList[tempOffset].Copy(item.itemInfo);
			tempOffset++;
		}
		
		for (int index = 0; index < itemList.Count; index++) {
			itemList[index].UpdateItem(tempList[index]);
		}
		
		Resize();
	}
	
	private void Resize()
	{
		// Ends as the index of the first empty entry, or Count−1 if none is empty. With 8 entries
		// and the first empty one at 5, it is 5.
		int pageItemCount = -1;
		foreach (ItemCtrl item in itemList) {
			pageItemCount++;
			if (item.count == 0) {
				break;
			}
		}
		
		int hiddenItemCount = 0;
		// Empty entries from index 6 on are hidden, while the first six stay visible even when
		// empty.
		for (int index = page; index < itemList.Count; index++) {
			if (itemList[index].count == 0) {
				itemList[index].Hide();
				hiddenItemCount++;
			}
		}
		
		// With 8 entries and 3 filled, entries 6 and 7 are hidden and Adjust gets 3. With 8 all
		// filled, nothing is hidden and it gets 8. With 5 entries and 3 filled, nothing is hidden,
		// so it gets 4.
		if (hiddenItemCount > 0) {
			scrollBar.Adjust(pageItemCount);
		} else {
			scrollBar.Adjust(pageItemCount + 1);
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
}
