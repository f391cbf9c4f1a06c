/*
 * Renders one row of a container list and relays clicks and drags to the parent ContCtrl.
 * UpdateView first fills the default view with name, stacked weight and parts effect. It then
 * fills the install view, which for gun weapons shows three part slots and replaces the weight
 * with gun plus installed parts. Finally it appends the item's additional name. SetGrey and
 * SetNormal tint this row's extra labels and sprites along with the base ones.
 */
using UnityEngine;
using System.Collections.Generic;

public class ContainerItemCtrl : ItemCtrl {

	private UILabel weight;

	private UISprite lbIcon;

	private UISprite effect;

	private List<UISprite> effectList;

	private List<UISprite> partsList;
	
	private UIWidget insView;

	private ContCtrl container;

	private void Awake() {
		base.Awake();

		// find

		this.icon = this.transform.Find("Icon").GetComponent<UISprite>();
		this.qty = this.transform.Find("Qty").GetComponent<UILabel>();
		this.itemName = this.transform.Find("Name").GetComponent<UILabel>();
		this.weight = this.transform.Find("Weight").GetComponent<UILabel>();
		this.lbIcon = this.transform.Find("lbIcon").GetComponent<UISprite>();
		this.effect = this.transform.Find("Effect").GetComponent<UISprite>();

		// Indexes 0, 1 and 2 map to slots PartA, PartB and PartC in both this list and partsList,
		// matching the slot order read from the gun.
		this.effectList = new List<UISprite>();
		this.effectList.Add(this.transform.Find("Parts/PartA/Effect").GetComponent<UISprite>());
		this.effectList.Add(this.transform.Find("Parts/PartB/Effect").GetComponent<UISprite>());
		this.effectList.Add(this.transform.Find("Parts/PartC/Effect").GetComponent<UISprite>());

		this.partsList = new List<UISprite>();
		this.partsList.Add(this.transform.Find("Parts/PartA").GetComponent<UISprite>());
		this.partsList.Add(this.transform.Find("Parts/PartB").GetComponent<UISprite>());
		this.partsList.Add(this.transform.Find("Parts/PartC").GetComponent<UISprite>());

		this.insView = this.transform.Find("Parts").GetComponent<UIWidget>();
	
		// common

		this.viewIcon = this.icon;
	}

	private void Start() {
		this.container = this.GetComponentInParent<ContCtrl>();
	}

	protected override void SetGrey() {
		base.SetGrey();

		this.itemName.color = Color.grey;
		this.weight.color = Color.grey;
		this.lbIcon.color = Color.grey;
		this.effect.color = Color.grey;
		foreach (UISprite item in this.effectList) {
			item.color = Color.grey;
		}
	}

	protected override void SetNormal() {
		base.SetNormal();

		this.itemName.color = Color.white;
		this.weight.color = Color.white;
		this.lbIcon.color = Color.white;
		this.effect.color = Color.white;
		foreach (UISprite item in this.effectList) {
			item.color = Color.white;
		}
	}

	protected override void UpdateView(ItemContainer item) {
		base.UpdateView(item);

		// default

		this.UpdateDefaultView(item);

		// install

		this.UpdateInstallView(item);

		// special
		
		this.itemName.text += item.additionalName;
	}

	private bool IsInstallable(ItemContainer item) {
		// get
		if (item.item is Item_GunWeapon) {
			return true;
		}

		// none
		return false;
	}

	/// <summary>
	/// Weight shown is for the whole stack, so a weight of 0.5 with count 4 shows "2.00".
	/// </summary>
	private void UpdateDefaultView(ItemContainer item) {
		// weight
		
		this.weight.text = (item.item.weight * this.count).ToString("n2");

		// display

		if(this.count < 1) {
			this.itemName.enabled = false;
			this.weight.enabled = false;
			this.lbIcon.enabled = false;
		} else {
			this.itemName.enabled = true;
			this.weight.enabled = true;
			this.lbIcon.enabled = true;
		}
		
		if (this.category == Item.Category.Parts) {
			this.effect.enabled = true;
			this.effect.spriteName = item.item.spriteNameEffectType;
		} else {
			this.effect.enabled = false;
		}
	}

	/// <summary>
	/// Only Item_GunWeapon items are installable and get the Parts widget; other items hide it and
	/// keep the stacked weight from UpdateDefaultView.
	/// </summary>
	private void UpdateInstallView(ItemContainer item) {
		// exist?
		if(this.IsInstallable(item)) {
			// show
			this.insView.gameObject.SetActive(true);
		} else {
			// hide
			this.insView.gameObject.SetActive(false);
			return;
		}

		// weight (set weight include parts)
		
		this.weight.text = (item.item.weight + this.GetPartsWeight(item)).ToString("n2");

		// gun

		Item_GunWeapon gun = item.item as Item_GunWeapon;

		// Reads the first three entries of installSlotTypeList and itemContainerSub, so both must
		// hold at least three. A slot of type None hides its part frame, but its effect sprite is
		// still set.
		for(int i=0; i<3; i++) {
			// install slot
			if(gun.installSlotTypeList[i] == Item.InstallType.None) {
				this.partsList[i].enabled = false;
			} else {
				this.partsList[i].enabled = true;
			}

			// parts effect type
			this.effectList[i].spriteName = item.itemContainerSub[i].item.spriteNameEffectType;
		}
	}

	/// <summary>
	/// Feeds the gun row's weight, which replaces the stacked weight with one gun plus its parts,
	/// so 3.5 with parts of 0.25 and 0.5 shows "4.25". Empty sub-containers add nothing, and each
	/// other part adds its weight once, not multiplied by its count.
	/// </summary>
	private float GetPartsWeight(ItemContainer item) {
		float partsWeight = 0.0f;

		// for all parts
		foreach(SubItemContainer parts in item.itemContainerSub) {
			if(parts.count == 0) {
				continue;
			}

			// count
			partsWeight += parts.item.weight;
		}

		// return 
		return partsWeight;
	}

	private void OnClick() {
		// Empty rows ignore clicks.
		if(this.count < 1) {
			return;
		}
		
		// In NGUI a touch ID of -2 is the right mouse button, so only right-clicks reach
		// ContCtrl.OnRightClick.
		if (UICamera.currentTouchID == -2) {
			this.container.OnRightClick(this);
		}
	}

	public override void OnDragDrop(ItemCtrl itemCtrl) {
		base.OnDragDrop(itemCtrl);

		this.container.OnDragDrop(this);
	}

	public override void OnDragEnd() {
		base.OnDragEnd();
	}

	public override void OnDragEnd(ItemContainer item) {
		base.OnDragEnd(item);

		this.container.OnDragEnd(this);
	}

	/// <summary>
	/// The detail panel is placed at a fixed offset from the container's local position, not from
	/// this row's position.
	/// </summary>
	public override void ShowItemDetail() {
		base.ShowItemDetail();

		// position

		Vector2 pos = this.container.gameObject.transform.localPosition;

		// show

		ItemDetailCtrl.Show(this.itemInfo, pos.x - 293, pos.y + 34);
	}

	public override void HideItemDetail() {
		base.HideItemDetail();

		ItemDetailCtrl.Hide();
	}
}
