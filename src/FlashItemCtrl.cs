/*
 * Controls the flashlight slot: it accepts only FlashLight items, tracks an on/off flag, tints the
 * icon grey when off and reports battery charge to the parent FlashInvCtrl. Drops, drags and
 * right-clicks go through the base ItemCtrl and then tell the parent to install or uninstall the
 * readout. Each frame, a light input flips the flag and toggles the player's flashlight.
 */
using UnityEngine;

public class FlashItemCtrl : ItemCtrl
{
	FlashInvCtrl flashGear;

    bool isTurnOn;

	void Awake()
	{
		base.Awake();

        iconLarge = transform.Find("Icon").GetComponent<UISprite>();
		itemName = transform.Find("Name").GetComponent<UILabel>();
		viewIcon = iconLarge;

		categoryList = new System.Collections.Generic.List<Item.Category>();
		categoryList.Add(Item.Category.FlashLight);
	}

	void Start()
	{
		flashGear = GetComponentInParent<FlashInvCtrl>();
	}

    void OnClick()
    {
        if (count < 1) return;

        // A touch ID of -2 is the NGUI right mouse button.
        if (UICamera.currentTouchID == -2)
            flashGear.OnRightClick(this);
    }

    protected override void UpdateView(ItemContainer item)
    {
        base.UpdateView(item);

        if( item.count == 0 ) 
        {
			SetDefault();
		}
    }

    public override void OnDragDrop(ItemCtrl itemCtrl)
    {
        // conditional check
		if (!IsDragDrop(itemCtrl)) 
        {
            itemCtrl.OnDragCancel();
            return;
        }

        // An occupied slot calls UseItem before the base drop replaces its content.
        if (count > 0)
        {
            UseItem();
        }

        base.OnDragDrop(itemCtrl);
                
        // If the slot is still empty after the drop, the light state and readout are left
        // untouched.
        if (count == 0) return;

        // A stored value above zero, read as the battery charge, turns the light on; an empty
        // battery leaves it off.
        if (itemInfo.value > 0)
        {
            TurnOn();
        }
        else
        {
            TurnOff();
        }

        flashGear.Install();
    }

    void TurnOff()
    {
        UseItem();
        isTurnOn = false;
        iconLarge.color = Color.grey;
    }

    void TurnOn()
    {
        UseItem();
        isTurnOn = true;
        iconLarge.color = Color.white;
    }

	public override void OnDragEnd()
	{
		base.OnDragEnd();
	}

    public override void OnDragEnd(ItemContainer item)
    {
		// The light is switched off before the item leaves; it is switched on again only if items
		// remain in the slot.
		TurnOff();

		base.OnDragEnd(item);

        //item 없으면 인벤토리에 플래시기어도 제거
        if (item.count == 0)
        {
            flashGear.Uninstall();
        }
		else
		{                  //재설치
            TurnOn();
            flashGear.Install();
        }
    }

    public override void AddItem(ItemContainer item)
    {
        base.AddItem(item);

        isTurnOn = false;
    }

	void SetDefault()
	{
        itemName.text = "Light";
    }

    void Update()
    {
        // Each frame the light input reports true, the flag flips and the player's flashlight
        // follows it, but only while the slot is filled.
        if (StageManager.GM.IM.GetLight() != false)
        {
            if (count < 1) return;

            isTurnOn = !isTurnOn;

            GameManager.playerMovement_Cache.player_Flash.ToggleFlashLight(isTurnOn);
        }
    }

    public void Toggle(bool toggle)
    {
        isTurnOn = toggle;

        if (isTurnOn)
        {
            iconLarge.color = Color.white;
        }
        else
        {
            iconLarge.color = Color.grey;
        }
    }

    public float GetCurrentBattery()
    {
        return itemInfo.value;
    }

    public float GetMaxBattery()
    {
        // The max charge comes from the item's definition, so the item must be an Item_FlashLight.
        Item_FlashLight flash = itemInfo.item as Item_FlashLight;
        return flash.maxBattery;
    }
}
