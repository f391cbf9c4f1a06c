/*
 * A quick-use slot that shows a key label and accepts the usable, ammo, medic, drink, food and
 * wearable categories. It reports to the parent TacticalInvCtrl. Each frame it asks the input
 * manager whether the slot named by its key label is pressed. A right-click on an unlocked,
 * non-empty slot goes to the parent's OnRightClick.
 */
using UnityEngine;
using System.Collections.Generic;

public class TacticalItemCtrl : ItemCtrl
{
  private UILabel key;
  private TacticalInvCtrl tacticalGear;

  private void Awake()
  {
    base.Awake();
    iconLarge = transform.Find("Icon").GetComponent<UISprite>();
    qty = transform.Find("Qty").GetComponent<UILabel>();
    key = transform.Find("Key").GetComponent<UILabel>();
    viewIcon = iconLarge;
    categoryList = new List<Item.Category>();
    categoryList.Add(Item.Category.Usable);
    categoryList.Add(Item.Category.Ammo);
    categoryList.Add(Item.Category.Medic);
    categoryList.Add(Item.Category.Drink);
    categoryList.Add(Item.Category.Food);
    categoryList.Add(Item.Category.Wearable);
    minCount = 1;
  }

  private void Start()
  {
    tacticalGear = GetComponentInParent<TacticalInvCtrl>();
  }
  
  public void AddItem(ItemContainer item, int key)
  {
    this.key.text = key.ToString();
    AddItem(item);
  }
  
  private void Update()
  {
    // The key label text, set from the slot number in AddItem, also serves as the input slot name.
    if (StageManager.GM.IM.GetSlot(key.text))
      tacticalGear.OnKeyDown(this);
  }
  
  private void OnClick()
  {
    if (isLock)
      return;
    
    if (count < 1)
      return;
    
    // In NGUI, touch ID -2 is the right mouse button.
    if (UICamera.currentTouchID == -2)
      tacticalGear.OnRightClick(this);
  }
}
