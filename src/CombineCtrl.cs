/*
 * Runs one crafting recipe in a panel. Init(ItemContainer) lays the recipe's ingredients into six
 * input slots, shows the product's details, resets the progress bar, flags ingredients that are
 * not researched, and enables the button only when every filled slot is ready and researched.
 * StartCombine runs a coroutine that fills the bar over about 2.5 seconds and waits 0.5 seconds.
 * It then consumes the inputs, copies the recipe into the Temp slot and hands that slot to
 * combineSystem for the inventory. Init(PlayerResearchInventory) must come first, because the
 * research check reads that inventory.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CombineCtrl : MonoBehaviour
{
	public GameObject itemPrefab;
	private UIGrid itemGrid;
	/// <summary>
	/// Holds the slots in grid order. Filled slots always come first, from index 0, because
	/// InitInput fills them in that order.
	/// </summary>
	private List<CombineItemCtrl> itemList;
	
	private UISprite icon;
	private UILabel itemName;
	private UILabel weight;
	private UILabel qty;
	private UILabel details;
	private UIWidget effect;
	
	private UIButton button;
	private UISprite progress;
	private UILabel percent;
	
	private BtnCtrl btn;
	
	private CombineSystemCtrl combineSystem;
	
	/// <summary>
	/// Sets the fixed number of input slots, 6, in Awake.
	/// </summary>
	private int page;
	/// <summary>
	/// Is true only while the CombineItem coroutine runs, so Cancel knows whether there is anything
	/// to stop.
	/// </summary>
	private bool isCombine;
	
	private ItemContainer item;
	private ItemCtrl temp;
	
	private PlayerResearchInventory inventory;
	
	void Awake()
	{
		itemGrid = transform.Find("Input/ItemGrid").GetComponent<UIGrid>();
		icon = transform.Find("Output/Icon").GetComponent<UISprite>();
		itemName = transform.Find("Output/Name").GetComponent<UILabel>();
		weight = transform.Find("Output/Weight").GetComponent<UILabel>();
		qty = transform.Find("Output/Qty").GetComponent<UILabel>();
		details = transform.Find("Output/Details").GetComponent<UILabel>();
		effect = transform.Find("Output/Effect").GetComponent<UIWidget>();
		button = transform.Find("Process/Button").GetComponent<UIButton>();
		progress = transform.Find("Process/Progress").GetComponent<UISprite>();
		percent = transform.Find("Process/Percent").GetComponent<UILabel>();
		btn = transform.Find("Process/Button").GetComponent<BtnCtrl>();
		temp = transform.Find("Temp").GetComponent<ItemCtrl>();
		
		effect.gameObject.SetActive(false);
		
		combineSystem = GetComponentInParent<CombineSystemCtrl>();
		page = 6;
	}
	
	public void Init(PlayerResearchInventory inventory)
	{
		this.inventory = inventory;
	}
	
	public void Init(ItemContainer item)
	{
		this.item = item;
		
		InitInput(item.item);
		InitOutput(item.item);
		InitProcess();
		InitResearch();
		CheckReady();
	}
	
	private void InitInput(Item item)
	{
		Radical.DestroyChildren(itemGrid.transform);
		foreach (Transform t in itemGrid.GetChildList()) {
			t.parent = null; //必须的，不然DestroyChildren只能延迟删除
		}
		
		itemList = new List<CombineItemCtrl>();
		// Six empty slots are built first, so the grid always shows six slots however few
		// ingredients the recipe has.
		for (int index = 0; index < page; index++) {
			ItemContainer container = new ItemContainer();
			container.InitEmpty();
			AddItem(container);
		}
		
		int emptyOffset = 0;
		// CR_Key and CR_Value are read in step by the same offset, so they must line up entry for
		// entry. A recipe with more than six keys has no slot for the seventh.
		foreach (string assetPath in item.CR_Key) {
			ItemContainer container = new ItemContainer();
			container.Init(assetPath, item.CR_Value[emptyOffset]);
			itemList[emptyOffset].UpdateItem(container);
			emptyOffset++;
		}
		
		itemGrid.repositionNow = true;
		
		UpdateInputQty();
	}
	
	private void InitOutput(Item item)
	{
		icon.spriteName = item.spriteNameLarge;
		itemName.text = item.itemName;
		weight.text = item.weight.ToString("n2");
		details.text = item.description;
		
		UpdateOutputQty();
	}
	
	private void InitProcess()
	{
		progress.fillAmount = 0f;
		percent.text = "0";
	}
	
	private void AddItem(ItemContainer item)
	{	
		GameObject go = Instantiate(itemPrefab);
		itemGrid.AddChild(go.transform);
		go.transform.localScale = Vector3.one;
		go.transform.localRotation = Quaternion.Euler(Vector3.zero);
		go.GetComponent<CombineItemCtrl>().AddItem(item);
		itemList.Add(go.GetComponent<CombineItemCtrl>());
	}
	
	private void InitResearch()
	{
		foreach (CombineItemCtrl item in itemList) {
			// Stopping at the first empty slot is enough, because the filled slots are contiguous
			// from index 0. Researched slots are left unchanged; only unresearched ones are
			// marked.
			if (item.count == 0) {
				break;
			}
				
			if (!IsResearch(item.title)) {
				item.SetResearch(false);
			}
		}
	}
	
	/// <summary>
	/// Returns true if any inventory entry with this name is equipped. Several entries may share
	/// the name, and one equipped copy is enough.
	/// </summary>
	private bool IsResearch(string title)
	{
		foreach (ItemContainer item in inventory.itemContainer) {
			if (item.item.itemName != title) {
				continue;
			}
			
			if (item.isEquiped) {
				return true;
			}
		}
		return false;
	}
	
	public void Show()
	{
		gameObject.SetActive(true);
	}
	
	public void Hide()
	{
		// Stops a running combine first, so inputs are never consumed for a panel that is no
		// longer shown.
		Cancel();
		gameObject.SetActive(false);
	}
	
	public void Close()
	{
		combineSystem.Close(this);
	}
	
	public void Back()
	{
		combineSystem.Back(this);
	}
	
	private void UpdateInputQty()
	{
		foreach (CombineItemCtrl item in itemList) {
			if (item.count == 0) {
				continue;
			}
			
			item.UpdateQty(combineSystem.QueryItem(item.itemInfo));
		}
	}
	
	private void UpdateOutputQty()
	{
		int qty = combineSystem.QueryItem(item);
		this.qty.text = qty.ToString();
	}
	
	/// <summary>
	/// Empty slots are skipped, so a recipe with no ingredients counts as ready.
	/// </summary>
	private bool CheckInput()
	{
		foreach (CombineItemCtrl item in itemList) {
			if (item.count == 0) {
				continue;
			}
			
			if (!item.IsReady()) {
				return false;
			}
		}
		
		return true;
	}
	
	private bool CheckResearch()
	{
		foreach (CombineItemCtrl item in itemList) {
			if (item.count == 0) {
				continue;
			}
			
			if (!item.IsResearch()) {
				return false;
			}
		}
		
		return true;
	}
	
	private void CheckReady()
	{
		if (CheckInput() && CheckResearch()) {
			button.isEnabled = true;
			btn.Enable();
		} else {
			button.isEnabled = false;
			btn.Disable();
		}
	}
	
	private void ConsumeInput()
	{
		foreach (CombineItemCtrl item in itemList) {
			if (item.count == 0) {
				continue;
			}
	
			item.UpdateQty();
			combineSystem.UpdateQty(item);
		}
	}
	
	private void CreateOutput()
	{
		ItemContainer output = new ItemContainer();
		output.InitEmpty();
		output.Copy(item);
		this.temp.AddItem(output);
	}
	
	private void MoveOutput()
	{
		if (temp.count == 0) {
			return;
		}
		
		combineSystem.MoveToInventory(temp);
		UpdateOutputQty();
	}
	
	public void StartCombine()
	{
		// Starts the coroutine by its string name, because StopCoroutine in Cancel can only stop
		// it by that same name.
		StartCoroutine("CombineItem");
	}

	IEnumerator CombineItem()
	{
		isCombine = true;
		button.isEnabled = false;
		btn.Disable();
		
		float combineProgressTime = 0f;
		float combineProgress = 0f;
		float combineCompleteTime = 2.5f;
		// Percent is truncated. At 60 fps the loop runs about 150 frames, and at 1.25 s the
		// progress is 0.5, shown as "50". The last pass can overshoot: 2.51 s gives 1.004, which
		// still shows "100".
		while (combineProgressTime <= combineCompleteTime) {
			combineProgressTime += Time.deltaTime;
			combineProgress = combineProgressTime / combineCompleteTime;
			progress.fillAmount = combineProgress;
			percent.text = ((int)(combineProgress * 100f)).ToString();
			yield return new WaitForEndOfFrame();
		}
		
		yield return new WaitForSeconds(0.5f);
				
		// Inputs are consumed before the output is created and moved. If this coroutine is stopped
		// during the progress or the 0.5 s wait, nothing is consumed or produced.
		ConsumeInput();
		CreateOutput();
		MoveOutput();
		
		progress.fillAmount = 0f;
		percent.text = "0";
		
		// Checks the button again, because the consumed inputs may no longer cover a second
		// combine.
		CheckReady();
		
		isCombine = false;
	}
	
	private void Cancel()
	{
		if (!isCombine) {
			return;
		}
		
		// Cancel only clears the bar. It does not re-enable the button; the next Init does that
		// through CheckReady.
		isCombine = false;
		
		StopCoroutine("CombineItem");
	
		progress.fillAmount = 0f;
		percent.text = "0";
	}
}
