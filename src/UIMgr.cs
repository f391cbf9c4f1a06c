/*
 * A hub that holds the inventory and gear panels and forwards item moves and queries to them. It
 * relays weight and credit updates to UI_Control and wraps a child TimerCtrl. Callers check
 * IsInventory or IsInstall to pick a destination before calling the matching MoveTo method.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIMgr : MonoBehaviour
{
  public ContCtrl container;
  public InvCtrl inventory;
  public TacticalInvCtrl tacticalGear;
  public WeaponInvCtrl weaponGear;
  public FlashInvCtrl flashGear;
  public InstallSystemCtrl installSystem;
  public WearableInvCtrl wearableGear;
  public WeaponInvLCtrl weaponSub;
  public UI_Control uiControl;

  private TimerCtrl timerCtrl;

  private void Awake()
  {
    timerCtrl = transform.Find("Timer").GetComponent<TimerCtrl>();
  }

  public void MoveToInventory(ItemCtrl item)
  {
    inventory.UpdateItem(item);
  }    

  public bool IsInventory()
  {
    // Open state is read from activeSelf, so a panel under an inactive parent still counts as
    // open.
    return inventory.gameObject.activeSelf;      
  }  
  
  public bool IsInstall()
  {
    return installSystem.gameObject.activeSelf;
  }
  
  public void MoveToInstall(ItemCtrl item)
  {
    installSystem.UpdateItem(item);
  }
  
  public void MoveToTacticalGear(ItemCtrl item)
  {
    tacticalGear.UpdateItem(item);
  }
  
  public void MoveToWeaponGear(ItemCtrl item)
  {
    weaponGear.UpdateItem(item);
  }
  
  public void MoveToFlashGear(ItemCtrl item)
  {
    flashGear.UpdateItem(item);
  }
  
  public void MoveToWearableGear(ItemCtrl item)
  {
    wearableGear.UpdateItem(item);
  }
  
  public void MoveToWeaponSub(ItemCtrl item)
  {
    weaponSub.UpdateItem(item);
  }
  
  public void Close()
  {
    uiControl.Close();
  }
  
  public void ShowInstall(InventoryItemCtrl item)
  {
    // The container panel is hidden before the install panel opens with the chosen item.
    container.Hide();
    installSystem.Show(item);
  }
  
  public void UpdateWeight(float weight)
  {
    uiControl.Update_Weight(weight);
  }
  
  public List<ItemCtrl> GetRecycleList()
  {
    return inventory.GetRecycleList();
  }
  
  public int QueryItem(ItemContainer item)
  {
    return inventory.QueryItem(item);
  }
  
  public void UpdateQty(string title, int qty)
  {
    inventory.UpdateQty(title, qty);
  }
  
  public void Rearrange()
  {
    inventory.Rearrange();
  }
  
  public void UpdateCredit()
  {
    uiControl.Update_Credit();
  }
  
  public List<ItemCtrl> GetMaterialList()
  {
    return inventory.GetMaterialList();
  }
  
  /// <summary>
  /// The UI counts as in use while a view or pause is up, the pointer hovers the UI, or an item is
  /// being dragged.
  /// </summary>
  public bool IsUse()
  {
    if (uiControl.IsView() || uiControl.IsPause())
      return true;
    if (uiControl.IsHover() || DragItemCtrl.isDrag)
      return true;
    return false;
  }
  
  public ItemCtrl GetWeapon()
  {
    return weaponGear.GetWeapon();
  }
  
  public bool IsFlashEmpty()
  {
    return flashGear.IsEmpty();
  }
  
  public bool IsWeaponEmpty()
  {
    return weaponGear.IsEmpty();
  }
  
  /// <summary>
  /// Must run before StartTimer so the timer has a target and an interval.
  /// </summary>
  public void InitTimer(ITimerNotify control, float timer)
  {
    timerCtrl.Init(control, timer);
  }
  
  public void StartTimer()
  {
    timerCtrl.StartTimer();
  }
  
  public void StopTimer()
  {
    timerCtrl.StopTimer();
  }
  
  public void AddToTacticalGear(ItemCtrl item)
  {
    // An item goes to the tactical gear only when that gear already holds at least one matching
    // item; otherwise it goes to the inventory. Example: a query result of 3 means the item is
    // stacked into the tactical gear.
    if (tacticalGear.QueryItem(item.itemInfo) > 0)
      tacticalGear.UpdateItem(item);
    else
      inventory.UpdateItem(item);
  }
}
