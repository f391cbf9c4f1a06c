/*
 * Keeps a grid of numbered quick-use slots that mirror an Inventory's containers, and routes item
 * moves. Init rebuilds the slots only when it is given a different Inventory; for the same one it
 * refills the existing slots in order. UpdateItem stacks an item onto slots with a matching title
 * first, then tries the first empty slot. Right-clicks and key presses send an item to the open
 * inventory, to a gear panel, or to its own use.
 */
using UnityEngine;
using System.Collections.Generic;

public class TacticalInvCtrl : MonoBehaviour
{
  public GameObject itemPrefab;
  
  private UIGrid itemGrid;
  private List<ItemCtrl> itemList;
  private Inventory inventory;
  private UIMgr uiManager;

  private void Awake()
  {
    itemGrid = transform.Find("ItemGrid").GetComponent<UIGrid>();
    uiManager = GameObject.Find("UI_Contents").GetComponent<UIMgr>();
  }
    
  public void Init(Inventory inventory)
  {
    // For the same inventory, container i refills slot i. This needs at least as many slots as
    // containers.
    if (this.inventory == inventory)
    {
      int index = 0;
      foreach (ItemContainer itemInfo in inventory.itemContainer)
      {
        itemList[index].AddItem(itemInfo);
        index++;
      }
    }
    else
    {
      this.inventory = inventory;
      Radical.DestroyChildren(itemGrid.transform);
      foreach (Transform child in itemGrid.GetChildList())
        child.parent = null;
      itemList = new List<ItemCtrl>();
      // key is incremented before use, so the first slot is labelled 1 rather than 0.
      int key = 0;
      foreach (ItemContainer itemInfo in inventory.itemContainer)
      {
        key++;
        AddItem(itemInfo, key);
      }
    }
    itemGrid.repositionNow = true;
  }
  
  public void AddItem(ItemContainer item, int key)
  {
    GameObject itemObj = (GameObject) Instantiate(itemPrefab);
    itemGrid.AddChild(itemObj.transform);
    itemObj.transform.localScale = Vector3.one;
    itemObj.transform.localRotation = Quaternion.Euler(Vector3.zero);
    itemObj.GetComponent<TacticalItemCtrl>().AddItem(item, key);
    itemList.Add(itemObj.GetComponent<TacticalItemCtrl>());
  }
  
  public void UpdateItem(ItemCtrl itemCtrl)
  {
    // First pass: top up each non-full slot with the same title, returning once the moved item's
    // count reaches 0.
    foreach (ItemCtrl item in itemList)
    {
      if (item.title == itemCtrl.title)
      {
        if (item.count == item.maxCount)
          continue;
        itemCtrl.OnMoveStart();
        item.OnDragDrop(itemCtrl);
        if (itemCtrl.count == 0)
          return;
      }
    }
    
    // Second pass: only the first empty slot is tried. If its category check fails, the item stays
    // where it was.
    foreach (ItemCtrl item in itemList)
    {          
      if (item.count == 0)
      {
        if (item.CheckCategory(itemCtrl.category))
        {
          itemCtrl.OnMoveStart();
          item.OnDragDrop(itemCtrl);
        }
        break;
      }
    }
  }  
  
  public void OnRightClick(ItemCtrl item)
  {
    // While the inventory panel is open, a right-click sends the item there; otherwise it acts
    // like the slot's hotkey.
    if (uiManager.IsInventory())
    {
      uiManager.MoveToInventory(item);
      return;
    }
    
    OnKeyDown(item);
  }
  
  public void OnKeyDown(ItemCtrl item)
  {
    // Weapons, flash lights and wearables are moved into their gear panels. Any other category is
    // used in place.
    switch (item.category)
    {
      case Item.Category.Weapon :  uiManager.MoveToWeaponGear(item);  break;
      case Item.Category.FlashLight : uiManager.MoveToFlashGear(item);  break;
      case Item.Category.Wearable : uiManager.MoveToWearableGear(item);  break;
      default : item.UseItem();  break;     
    }
  }
  
  public int QueryItem(ItemContainer query)
  {    
    int count = 0;
    foreach (ItemCtrl item in itemList)    
      count += item.QueryItem(query);
    return count;
  }
}
