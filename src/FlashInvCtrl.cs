/*
 * Manages the flashlight gear panel: a grid of FlashItemCtrl slots built from an Inventory, plus a
 * battery readout for the first slot. Init either refreshes the existing slots or rebuilds them
 * when the inventory changes, then shows or hides the readout based on whether slot 0 holds
 * anything. Update refreshes the battery bar each frame while slot 0 is filled, and Toggle greys
 * the readout when the light is off. Every slot-0 access assumes Init has created at least one
 * slot.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlashInvCtrl : MonoBehaviour
{
    public GameObject itemPrefab;

	UIGrid itemGrid;

    UISprite icon;
    UISprite progress;
    UILabel percent;
    UILabel symbol;
    Color symbolColor;
    Color symbolGrey;

    List<FlashItemCtrl> itemList;

	Inventory inventory;
	UIMgr uiManager;
    
    bool isTurnOn;

	void Awake ()
	{
		itemGrid = transform.Find("ItemGrid").GetComponent<UIGrid>();
        
        icon = transform.Find("BatteryInfo/Icon").GetComponent<UISprite>();
        progress = transform.Find("BatteryInfo/Progress").GetComponent<UISprite>();
        percent = transform.Find("BatteryInfo/Percent").GetComponent<UILabel>();
        symbol = transform.Find("BatteryInfo/Symbol").GetComponent<UILabel>();
        symbolColor = symbol.color;
        // The grey symbol colour halves each RGB channel, so 1, 0.8, 0.4 becomes 0.5, 0.4, 0.2;
        // this constructor sets alpha to 1.
        symbolGrey = new Color(symbol.color.r / 2, symbol.color.g / 2, symbol.color.b / 2);

		uiManager = GameObject.Find("UI_Contents").GetComponent<UIMgr>();
    }

    void Update()
    {
        if (itemList[0].count == 0) return;

        UpdateBatteryInfo();
    }

    void UpdateBatteryInfo()
    {
        // The percent label truncates, so a fill of 0.456 shows 45.
        float fill = itemList[0].GetCurrentBattery() / itemList[0].GetMaxBattery();
        progress.fillAmount = fill;
        percent.text = ((int)(fill * 100)).ToString();
    }

	public void Init(Inventory inventory)
	{
        // For the same inventory the existing slots are refilled in order, which relies on the
        // container count matching the slots built earlier.
        if (this.inventory == inventory) 
        {
            int i = 0;
            foreach (var item in inventory.itemContainer)
            {
                itemList[i].AddItem(item);
                ++i;
            }
        }

        else
        {
            this.inventory = inventory;

            itemList = new List<FlashItemCtrl>();

            // For a new inventory, old slots are destroyed and unparented so that the reposition
            // below sees only the new ones.
            Radical.DestroyChildren(itemGrid.transform);
            foreach (var child in itemGrid.GetChildList())
            {
                child.parent = null;
            }

            foreach (var item in inventory.itemContainer)
            {
                AddItem(item);
            }
        }

		itemGrid.repositionNow = true;
        CheckInstall();
	}

    public void AddItem(ItemContainer item)
    {
        GameObject itemObj = (GameObject)Instantiate(itemPrefab);

        itemGrid.AddChild(itemObj.transform);
        itemObj.transform.localScale = Vector3.one;

        itemObj.transform.localRotation = Quaternion.Euler(Vector3.zero);

        itemObj.GetComponent<FlashItemCtrl>().AddItem(item);
        itemList.Add(itemObj.GetComponent<FlashItemCtrl>());
    }

    public void UpdateItem(ItemCtrl itemCtrl)
    {
        // Each slot is offered the same control as a drop, with OnMoveStart called before every
        // attempt.
        foreach (var item in itemList)
        {
            itemCtrl.OnMoveStart();
            item.OnDragDrop(itemCtrl);
        }
    }

	public void OnRightClick(ItemCtrl item)
	{
		// Right-clicking moves the item to the inventory when that panel is open, otherwise to the
		// tactical gear.
		if (uiManager.IsInventory())
		{
			uiManager.MoveToInventory(item);
		}
		else
		{
			uiManager.MoveToTacticalGear(item);
		}
	}

    public void Toggle(bool toggle)
    {
        isTurnOn = toggle;
        itemList[0].Toggle(toggle);
        
        if (isTurnOn)
        {
            icon.color = Color.white;
            progress.color = Color.white;
            percent.color = Color.white;
            symbol.color = symbolColor;
        }
        else 
        {
            icon.color = Color.grey;
            progress.color = Color.grey;
            percent.color = Color.grey;
            symbol.color = symbolGrey;
        }
    }

    void CheckInstall()
    {
        if (itemList[0].count == 0)
        {
            Uninstall();
        }
        else
        {
            Install();
        }
    }

    public void Install()
    {
        icon.enabled = true;
        progress.enabled = true;
        percent.enabled = true;
        symbol.enabled = true;

        UpdateBatteryInfo();
    }

    public void Uninstall()
    {
        icon.enabled = false;
        progress.enabled = false;
        percent.enabled = false;
        symbol.enabled = false;
    }

    public void UpdateCount(int count)
    {
        itemList[0].UpdateCount(count);
    }

    public bool IsEmpty()
    {
        if (itemList[0].count == 0)
            return true;
        else
            return false;
    }
}
