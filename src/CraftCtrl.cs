/*
 * Runs the crafting panel for one recipe item. Init fills six input slots from the recipe's CR_Key
 * paths and CR_Value amounts. It then shows the output's name, weight, description, owned quantity
 * and, for parts, its first effect, and enables the craft button only when every ingredient slot
 * is ready. StartCraft animates a 2.5 second progress bar and pauses half a second, then consumes
 * the ingredients, copies the recipe item into the Temp slot and moves it to the inventory through
 * CraftSystemCtrl. Hide cancels a craft in progress.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class CraftCtrl : MonoBehaviour {
	
	public GameObject itemPrefab;
	
	private UIGrid itemGrid;
	private List<CraftItemCtrl> itemList;
	
	// widget
	private UISprite icon;
	private UILabel itemName;
	private UILabel weight;
	private UILabel qty;
	private UILabel details;
	private UIWidget effect;
	private UISprite effectIcon;
	private UILabel effectName;
	private UIButton button;
	private UISprite progress;
	private UILabel percent;
	private BtnCtrl btn;
		
	// attach 
	private CraftSystemCtrl craftSystem;
	
	// display Nr item here;
	private int page;
	
	// craft flag
	private bool isCraft;
	
	// cache crafting item
	private ItemContainer item;
	
	// temp item info for output on create output
	private ItemCtrl temp;
	
	/// <summary>
	/// effectType and effectUnit are parallel: the unit at an effect's index is shown after its
	/// value, e.g. Range at index 3 takes "m", so a value of 5 reads "+ 5m".
	/// </summary>
	private List<Item.Effect> effectType;
	private List<string> effectUnit;
	
		
	private void Awake()
	{
		itemGrid = transform.Find("Input/ItemGrid").GetComponent<UIGrid>();
		icon = transform.Find("Output/Icon").GetComponent<UISprite>();
		itemName = transform.Find("Output/Name").GetComponent<UILabel>();
		weight = transform.Find("Output/Weight").GetComponent<UILabel>();
		qty = transform.Find("Output/Qty").GetComponent<UILabel>();
		details = transform.Find("Output/Details").GetComponent<UILabel>();
		effect = transform.Find("Output/Effect").GetComponent<UIWidget>();
		effectIcon = transform.Find("Output/Effect/Icon").GetComponent<UISprite>();
		effectName = transform.Find("Output/Effect/Name").GetComponent<UILabel>();
		button = transform.Find("Process/Button").GetComponent<UIButton>();
		progress = transform.Find("Process/Progress").GetComponent<UISprite>();
		percent = transform.Find("Process/Percent").GetComponent<UILabel>();
		btn = transform.Find("Process/Button").GetComponent<BtnCtrl>();
		temp = transform.Find("Temp").GetComponent<ItemCtrl>();
		
		
		// init effect type
		effectType = new List<Item.Effect>();
		effectType.Add(Item.Effect.ExtraDamage);
		effectType.Add(Item.Effect.Accuracy);
		effectType.Add(Item.Effect.RateOfFire);
		effectType.Add(Item.Effect.Range);
		effectType.Add(Item.Effect.EnergyEfficiency);
		effectType.Add(Item.Effect.EnergyCapacity);
		effectType.Add(Item.Effect.NumberOfShots);
		effectType.Add(Item.Effect.AngleOfShots);
		effectType.Add(Item.Effect.StunDuration);
		
		effectUnit = new List<string>();
		effectUnit.Add("%");
		effectUnit.Add("%");
		effectUnit.Add("%");
		effectUnit.Add("m");
		effectUnit.Add("%");
		effectUnit.Add("%");
		effectUnit.Add("%");
		effectUnit.Add("%");
		effectUnit.Add(" sec");
		
		craftSystem = GetComponentInParent<CraftSystemCtrl>();
		
		page = 6; // default size 2 x 3
	}
	
	public void Init(ItemContainer item)
	{
		this.item = item;
		InitInput(item.item);
		InitOutput(item.item);
		InitProcess();
	}
		
	
	private void InitInput(Item item)
	{
		// destroy children
		Radical.DestroyChildren(itemGrid.transform);
		foreach (Transform child in itemGrid.GetChildList()) { child.parent = null; }
		
		// Six empty slots are made first, and ingredients then overwrite them from slot 0; any
		// slot left empty has count 0 and is skipped by the quantity and readiness checks.
		itemList = new List<CraftItemCtrl>();
		
		// init blank box
		for (int i = 0; i < page; i++) {
			ItemContainer tempItem = new ItemContainer();
			tempItem.InitEmpty();
			AddItem(tempItem);
		}
		
		// init item
		int j = 0;
		// CR_Key and CR_Value are read as parallel lists: the path at j pairs with the amount at
		// j.
		foreach (string assetPath in item.CR_Key) {
			ItemContainer tempItem = new ItemContainer();
			tempItem.Init(assetPath, item.CR_Value[j]);
			itemList[j].UpdateItem(tempItem);
			j++;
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
		
		if (item.category == Item.Category.Parts)
		{			
			// set to active
			effect.gameObject.SetActive(true);
			
			effectIcon.spriteName = item.spriteNameEffectType;
			// Only the first effect is displayed, and its type must be one of the nine in
			// effectType for a unit to be found.
			int i = effectType.IndexOf(item.Effect_Type[0]);
			effectName.text = "+ " + item.Effect_Value[0].ToString() + effectUnit[i];
		}
		else
		{
			// set to de-active
			effect.gameObject.SetActive(false);
		}
		
		// set the qty
		UpdateOutputQty();
	}
	
	private void InitProcess()
	{
		progress.fillAmount = 0f;
		percent.text = "0";
		
		CheckReady();
	}
	
	
	private void AddItem(ItemContainer item)
	{
		GameObject o = Instantiate(itemPrefab);

		itemGrid.AddChild(o.transform);
		
		o.transform.localScale = Vector3.one;
		o.transform.localRotation = Quaternion.Euler(Vector3.zero);
		
		o.GetComponent<CraftItemCtrl>().AddItem(item);
		
		itemList.Add(o.GetComponent<CraftItemCtrl>());
	}
	

	public void Show()
	{
		gameObject.SetActive(true);
	}
	
	public void Hide()
	{
		// Cancel runs first so the craft flag and progress display are reset; deactivating alone
		// would stop the coroutine but leave them as they were.
		Cancel();
		gameObject.SetActive(false);
	}
	
	
	public void Close()
	{
		craftSystem.Close(this);
	}
	
	public void Back()
	{
		craftSystem.Back(this);
	}
	
	
	
	/// <summary>
	/// Each filled slot is given the owned quantity that the craft system reports for its item.
	/// </summary>
	private void UpdateInputQty()
	{
		foreach (CraftItemCtrl ctrl in itemList) {
			if (ctrl.count == 0) { continue; }
			ctrl.UpdateQty(craftSystem.QueryItem(ctrl.itemInfo));
		}
	}
	
	private void UpdateOutputQty()
	{
		int count = craftSystem.QueryItem(item);
		qty.text = count.ToString();
	}
	
	/// <summary>
	/// Returns false at the first filled slot that is not ready; with no filled slots it returns
	/// true.
	/// </summary>
	private bool CheckInput()
	{
		// if less than the required qty, then return false;
		foreach (CraftItemCtrl ctrl in itemList) {
			if (ctrl.count == 0) { continue; }
			if (!ctrl.IsReady()) { return false; }
		}
		return true;
	}
	
	
	// check whether qty enough for craft
	private void CheckReady()
	{
		// if items are enough then enable craft button;
		if (CheckInput()) {
			// The same Process/Button object carries both the UIButton and the BtnCtrl, so both
			// are switched together.
			button.isEnabled = true;
			btn.Enable();
			
		} else {
			button.isEnabled = false;
			btn.Disable();
		}
	}
	
		
	// consume craft items
	private void ConsumeInput()
	{
		// Each filled slot updates its own quantity before the craft system is passed that slot.
		foreach (CraftItemCtrl ctrl in itemList) {
			if (ctrl.count == 0) { continue; }
			ctrl.UpdateQty();
			craftSystem.UpdateQty(ctrl);
		}
	}
	

	// create item
	private void CreateOutput()
	{		
		// make a new item based on clone copy
		// because item will be destroy after the move
		ItemContainer ct = new ItemContainer();
		ct.InitEmpty();		
		ct.Copy(item);
		
		// fill temp item with item contatiner				
		temp.AddItem(ct);
	}
	
	
	// move item from temp to inventory
	private void MoveOutput()
	{		
		// if temp item null, then no need to process
		if (temp.count == 0) { return; }

		craftSystem.MoveToInventory(temp);
		
		// The output quantity is queried again after the move so the label shows the new total.
		UpdateOutputQty();

	}
				
		
	// craft item
	public void StartCraft()
	{		
		// Starting by name lets Cancel stop the coroutine with StopCoroutine("CraftItem").
		StartCoroutine("CraftItem");
	}
	
	private IEnumerator CraftItem()
	{
		isCraft = true;
		
		button.isEnabled = false;
		btn.Disable();

		float craftProgressTime = 0f;
		float craftProgress = 0f;
		float craftCompleteTime = 2.5f;
		
		// Runs once per frame until elapsed time passes 2.5 seconds; at 1.2 seconds the fill is
		// 0.48 and the label shows 48, and the last frame can put the fill slightly above 1.
		while (craftProgressTime <= craftCompleteTime) {
			craftProgressTime += Time.deltaTime;
			craftProgress = craftProgressTime / craftCompleteTime;
			progress.fillAmount = craftProgress;
			percent.text = ((int)(craftProgress * 100f)).ToString();
			yield return new WaitForEndOfFrame();
		}	
		
		yield return new WaitForSeconds(0.5f);
		
		// Ingredients are consumed before the output is created and moved, and CheckReady then
		// re-evaluates the button for another craft.
		ConsumeInput();
		CreateOutput();
		MoveOutput();
		
		progress.fillAmount = 0f;
		percent.text = "0";
		
		CheckReady();
		
		isCraft = false;
	}
	
	
	private void Cancel()
	{	
		if (!isCraft) { return; }
		
		isCraft = false;
		StopCoroutine("CraftItem");
		
		progress.fillAmount = 0f;
		percent.text = "0";
	}
	
}
