/*
 * Displays one installable-item slot in the install screen, with the name, weight and effect icon
 * of its content and one of three part markers chosen by index. Drops, drag ends and right-clicks
 * are first handled by the base ItemCtrl and then reported to the parent InstallSystemCtrl, unless
 * the move was cancelled. SetGrey and SetNormal add this slot's extra labels to the base tinting.
 */
using UnityEngine;
using System.Collections.Generic;

public class InstallItemCtrl : ItemCtrl
{
	UILabel msg;
	List<UISprite> partsList;

    UILabel weight;
    UISprite lbIcon;
    UISprite effect;

	InstallSystemCtrl installSystem;

    public int index { get; private set; }

    void Awake()
    {
        base.Awake();

        icon = transform.Find("Icon").GetComponent<UISprite>();
        itemName = transform.Find("Name").GetComponent<UILabel>();
		msg = transform.Find("Msg").GetComponent<UILabel>();

		partsList = new List<UISprite>();
		partsList.Add(transform.Find("PartA").GetComponent<UISprite>());
		partsList.Add(transform.Find("PartB").GetComponent<UISprite>());
		partsList.Add(transform.Find("PartC").GetComponent<UISprite>());

        weight = transform.Find("Weight").GetComponent<UILabel>();
        lbIcon = transform.Find("lbIcon").GetComponent<UISprite>();
        effect = transform.Find("Effect").GetComponent<UISprite>();

		// Starts empty; each call to the three-argument AddItem appends one install type to it.
		typeList = new List<Item.InstallType>();

		viewIcon = icon;
    }

	void Start()
	{
		installSystem = GetComponentInParent<InstallSystemCtrl>();
	}

	protected override void SetGrey()
	{
		base.SetGrey();

		itemName.color = Color.grey;
		weight.color = Color.grey;
		lbIcon.color = Color.grey;
        effect.color = Color.grey;
	}

	protected override void SetNormal()
	{
		base.SetNormal();

		itemName.color = Color.white;
        weight.color = Color.white;
        lbIcon.color = Color.white;
        effect.color = Color.white;
	}

	public void AddItem(ItemContainer item, Item.InstallType type, int index )
	{
		// Runs the base AddItem before recording the type, and then shows only the part marker at
		// index, which must be 0, 1 or 2.
		AddItem(item);
		typeList.Add(type);

		foreach (var part in partsList)
		{
			part.gameObject.SetActive(false);
		}

		partsList[index].gameObject.SetActive(true);
        this.index = index;
	}

	protected override void UpdateView( ItemContainer item )
	{
		base.UpdateView(item);

        weight.text = item.item.weight.ToString("n2");

		// An empty slot shows its message and hides the item details; a filled slot shows the
		// details and uses the item's effect sprite.
		if (count < 1)
		{
			msg.enabled = true;
            
            effect.enabled = false;
            weight.enabled = false;
            lbIcon.enabled = false;
            itemName.enabled = false;
		}
		else
		{
			msg.enabled = false;
            effect.enabled = true;
            effect.spriteName = item.item.spriteNameEffectType;

            weight.enabled = true;
            lbIcon.enabled = true;
            itemName.enabled = true;
		}
	}

	public override void OnDragDrop(ItemCtrl itemCtrl)
	{
		base.OnDragDrop(itemCtrl);
		// The install system hears about a drop only when the dragged control was not cancelled by
		// the base handling.
		if (itemCtrl.isCancel) return;

		installSystem.OnDragDrop(this);
	}

	public override void OnDragEnd()
	{
		base.OnDragEnd();
	}

	public override void OnDragEnd( ItemContainer item )
	{
		base.OnDragEnd(item);

		// Here the slot's own cancel flag, not the dragged control's, decides whether the install
		// system is told.
		if (isCancel) return;

		installSystem.OnDragEnd(this);
	}

	void OnClick()
	{
		if (count < 1) return;

		if (UICamera.currentTouchID == -2)
			installSystem.OnRightClick(this);
	}
}
