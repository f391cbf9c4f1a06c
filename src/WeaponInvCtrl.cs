/*
 * Manages the weapon gear slots and a readout for the weapon in the first slot. Init rebuilds the
 * slots only for a new Inventory, then refreshes the readout and unlocks every slot. Drops and
 * drag ends refresh the readout again. The readout shows ammo text and a fill bar for a gun, a
 * durability percent and fill bar for a melee weapon, and nothing otherwise. A locked slot blocks
 * moves in and right-click moves out.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponInvCtrl : MonoBehaviour
{
  public GameObject itemPrefab;
  
  private UIGrid itemGrid;
  private UISprite ammoInfo;
  private UISprite ammoProg;
  private UILabel curAmmo;
  private UILabel maxAmmo;
  private UISprite meleeInfo;
  private UISprite meleeProg;
  private UILabel percent;
  
  private List<ItemCtrl> itemList;
  private Inventory inventory;
  private UIMgr uiManager;
  
  private void Awake()
  {
    itemGrid = transform.Find("ItemGrid").GetComponent<UIGrid>();
    ammoInfo = transform.Find("AmmoInfo").GetComponent<UISprite>();
    ammoProg = transform.Find("AmmoInfo/Progress").GetComponent<UISprite>();
    curAmmo = transform.Find("AmmoInfo/CurAmmo").GetComponent<UILabel>();
    maxAmmo = transform.Find("AmmoInfo/MaxAmmo").GetComponent<UILabel>();
    meleeInfo = transform.Find("MeleeInfo").GetComponent<UISprite>();
    meleeProg = transform.Find("MeleeInfo/Progress").GetComponent<UISprite>();
    percent = transform.Find("MeleeInfo/Percent").GetComponent<UILabel>();    
    uiManager = GameObject.Find("UI_Contents").GetComponent<UIMgr>();
  }
    
  public void Init(Inventory inventory)
  {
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
      
      foreach (ItemContainer itemInfo in inventory.itemContainer)
        AddItem(itemInfo);
    }
    itemGrid.repositionNow = true;
    UpdateWeaponInfo();
    UnlockItem();
  }
  
  public void AddItem(ItemContainer item)
  {
    GameObject itemObj = (GameObject) Instantiate(itemPrefab);
    itemGrid.AddChild(itemObj.transform);
    itemObj.transform.localScale = Vector3.one;
    itemObj.transform.localRotation = Quaternion.Euler(Vector3.zero);
    itemObj.GetComponent<WeaponItemCtrl>().AddItem(item);
    itemList.Add(itemObj.GetComponent<WeaponItemCtrl>());
  }
  
  public void UpdateItem(ItemCtrl itemCtrl)
  {  
    foreach (ItemCtrl item in itemList)
    {
      // The loop returns at the first locked slot. Each unlocked slot before it receives the drop
      // in turn.
      if (item.isLock)
        return;
      itemCtrl.OnMoveStart();
      item.OnDragDrop(itemCtrl);
    }
  }
  
  public void OnRightClick(ItemCtrl item)
  {
    if (item.isLock)
      return;
    
    // A right-click only moves the weapon out while the inventory panel is open.
    if (uiManager.IsInventory())    
      uiManager.MoveToInventory(item);
  }  
  
  public void LockItem()
  {
    foreach (ItemCtrl item in itemList)
      item.Lock();
  }
  
  public void UnlockItem()
  {
    foreach (ItemCtrl item in itemList)
        item.Unlock();
  }  
  
  public void OnDragDrop(ItemCtrl item)
  {
    UpdateWeaponInfo();
  }
  
  public void OnDragEnd(ItemCtrl item)
  {
    UpdateWeaponInfo();
  }
  
  private void UpdateWeaponInfo()
  {
    // Only slot 0 drives the readout, so at least one slot must exist.
    if (itemList[0].itemInfo.item is Item_GunWeapon)
    {
      ammoInfo.gameObject.SetActive(true);
      meleeInfo.gameObject.SetActive(false);
      UpdateAmmoInfo();
    }
    else if (itemList[0].itemInfo.item is Item_MeleeWeapon)
    {
      ammoInfo.gameObject.SetActive(false);
      meleeInfo.gameObject.SetActive(true);
      UpdateMeleeInfo();
    }    
    else
    {
      ammoInfo.gameObject.SetActive(false);
      meleeInfo.gameObject.SetActive(false);
    }
  }
  
  public void UpdateAmmoInfo()
  {
    Item_GunWeapon gunItem = itemList[0].itemInfo.item as Item_GunWeapon;
    // Example: a value of 12 with energyMax 30 shows 12 and 30 and fills 0.4 of the bar.
    curAmmo.text = ((int) itemList[0].itemInfo.value).ToString();
    maxAmmo.text = gunItem.gun.energyMax.ToString();
    ammoProg.fillAmount = itemList[0].itemInfo.value / gunItem.gun.energyMax;
  }
  
  public void UpdateMeleeInfo()
  {
    // Example: a value of 45 with durability 60 gives 0.75, shown as 75 and used as the fill. The
    // int cast truncates, so 0.756 also shows 75.
    percent.text = ((int) ((itemList[0].itemInfo.value / itemList[0].itemInfo.item.durability) * 100)).ToString();
    meleeProg.fillAmount = itemList[0].itemInfo.value / itemList[0].itemInfo.item.durability;
  }

  public ItemCtrl GetWeapon()
  {
    return itemList[0];
  }
  
  public bool IsEmpty()
  {
    // Empty means the first slot's count is 0.
    if (itemList[0].count == 0)
      return true;
    return false;
  }
}
