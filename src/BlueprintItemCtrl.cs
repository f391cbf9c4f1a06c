/*
 * Shows one blueprint entry. After the base view update it writes the unit weight and hides the
 * name, weight, label icon and craft button when count is below one. It shows an effect sprite
 * only for parts. Its craft button reports to the BlueprintCtrl found in Start, and its drag
 * overrides keep items from being dragged out or dropped in.
 */
using UnityEngine;

public class BlueprintItemCtrl : ItemCtrl {
	private UILabel weight;

	private UISprite lbIcon;
	
	private UISprite effect;

	private UIButton craft;
	
	private BlueprintCtrl blueprint;
	
	private void Awake() {
		base.Awake();

		// find

		this.icon = this.transform.Find("Icon").GetComponent<UISprite>();
		this.itemName = this.transform.Find("Name").GetComponent<UILabel>();
		this.weight = this.transform.Find("Weight").GetComponent<UILabel>();
		this.lbIcon = this.transform.Find("lbIcon").GetComponent<UISprite>();
		this.effect = this.transform.Find("Effect").GetComponent<UISprite>();
		this.craft = this.transform.Find("Craft").GetComponent<UIButton>();
	
		// common
		
		this.viewIcon = this.icon;
	}

	private void Start() {
		this.blueprint = this.GetComponentInParent<BlueprintCtrl>();
	}
	
	protected override void UpdateView(ItemContainer item) {
		base.UpdateView(item);
		
		// default
		
		this.UpdateDefaultView(item);
	}
	
	/// <summary>
	/// Unlike container rows, the weight here is per unit and not multiplied by count; "n2" gives
	/// two decimals, so 1.5 becomes "1.50".
	/// </summary>
	private void UpdateDefaultView(ItemContainer item) {
		// weight
		
		this.weight.text = item.item.weight.ToString("n2");
		
		// display
		
		if(this.count < 1) {
			this.itemName.enabled = false;
			this.weight.enabled = false;
			this.lbIcon.enabled = false;
			
			this.craft.gameObject.SetActive(false);
		} else {
			this.itemName.enabled = true;
			this.weight.enabled = true;
			this.lbIcon.enabled = true;
			
			this.craft.gameObject.SetActive(true);
		}
		
		if (this.category == Item.Category.Parts) {
			this.effect.enabled = true;
			this.effect.spriteName = item.item.spriteNameEffectType;
		} else {
			this.effect.enabled = false;
		}
	}
	
	public void OnCraftClick() {
		this.blueprint.Craft(this);
	}

	public override void OnDragStart() {
		// none
	}
	
	/// <summary>
	/// Any item dropped here is sent back by cancelling its drag.
	/// </summary>
	public override void OnDragDrop(ItemCtrl itemCtrl) {
		itemCtrl.OnDragCancel();
	}
	
	public override void OnDragEnd() {
		// none
	}
	
	public override void OnDragEnd(ItemContainer item) {
		// none
	}
}
