/*
 * Builds and runs one scrolling page of shop item slots. Init throws away the old slots, creates
 * one slot per supplied item plus a pad of empty slots, binds each slot to the parent ShopCtrl and
 * compacts them. Rearrange packs the filled items to the front and Resize hides surplus empties
 * and sizes the scroll bar. HideItem hides equipped items and shows enough empties to fill a page.
 * The check, download and price methods act on slots whose IsCheck is true.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class SpTabPageCtrl : MonoBehaviour
{
  private UIGrid itemGrid;
  private List<ShopItemCtrl> itemList;
  private ScrollBarCtrl scrollBar;
  /// <summary>
  /// Set to 6 in Awake. It is both the number of empty padding slots added by Init and the number
  /// of slot positions that Resize never hides.
  /// </summary>
  private int page;

  private void Awake()
  {
    itemGrid = transform.Find("ScrollView/ItemGrid").GetComponent<UIGrid>();
    scrollBar = transform.Find("ScrollBar").GetComponent<ScrollBarCtrl>();
    page = 6;
  }

  private void Update()
  {
    // Wheel scrolling only acts while the pointer is over a shop item slot. A positive wheel delta
    // scrolls up.
    ShopItemCtrl item = NGUITools.FindInParents<ShopItemCtrl>(UICamera.hoveredObject);
    if (item == null)
      return;
      
    float scroll = Input.GetAxis("Mouse ScrollWheel");
    if (scroll != 0)
    {
      if (scroll > 0)
        scrollBar.Up();
      else
        scrollBar.Down();
    }
  }

  public void Init(List<ItemContainer> spList)
  {
    Radical.DestroyChildren(itemGrid.transform);
    // Unparenting takes the old slots off the grid's child list, even if they are still alive this
    // frame, so the new slots are laid out alone.
    foreach (Transform child in itemGrid.GetChildList())
      child.parent = null;
    itemList = new List<ShopItemCtrl>();
    foreach (ItemContainer item in spList)
      AddItem(item);
    // Example: 4 items give 4 filled slots followed by 6 empty ones, 10 in all.
    for (int i = 0; i < page; i++)
    {
      ItemContainer item = new ItemContainer();
      item.InitEmpty();
      AddItem(item);
    }
    ShopCtrl shop = GetComponentInParent<ShopCtrl>();
    foreach (ShopItemCtrl item in itemList)
      item.Init(shop);
    Rearrange();
    scrollBar.Init();
    itemGrid.repositionNow = true;
  }
  
  public void AddItem(ItemContainer item)
  {
    GameObject itemObj = Instantiate(Resources.Load("ShopItem")) as GameObject;
    itemGrid.AddChild(itemObj.transform);
    itemObj.transform.localScale = Vector3.one;
    itemObj.transform.localRotation = Quaternion.Euler(Vector3.zero);
    itemObj.GetComponent<ShopItemCtrl>().AddItem(item);
    itemList.Add(itemObj.GetComponent<ShopItemCtrl>());
  }
  
  public void Rearrange()
  {
    // disList starts as one empty container per slot, and filled items are copied to the front in
    // order. So the slots [A, empty, B] become [A, B, empty].
    List<ItemContainer> disList = new List<ItemContainer>();
    for (int i = 0; i < itemList.Count; i++)
    {
      ItemContainer item = new ItemContainer();
      item.InitEmpty();
      disList.Add(item);
    }

    int index = 0;
    foreach (ShopItemCtrl item in itemList)
    {
      if (item.count == 0)
        continue;
      
      disList[index].Copy(item.itemInfo);
      index++;
    }
    
    for (int i = 0; i < itemList.Count; i++)
      itemList[i].UpdateItem(disList[i]);

    Resize();
  }
  
  private void Resize()
  {
    // index ends at the position of the first empty slot, or at Count-1 if no slot is empty.
    int index = -1;
    foreach (ShopItemCtrl item in itemList)
    {
      index++;
      if (item.count == 0)
        break;
    }
    
    int emptyCount = 0;
    // Only empty slots at positions of page or higher are hidden; empties in the first page
    // positions stay shown.
    for (int i = page; i < itemList.Count; i++)
    {
      if (itemList[i].count == 0)
      {
        itemList[i].Hide();
        emptyCount++;
      }
    }
    
    // Example: 4 items plus 6 pads give index 4 and four hidden empties, so Adjust(4) runs. With
    // no items nothing is hidden and index is 0, so Adjust(1) runs.
    if (emptyCount > 0)
      scrollBar.Adjust(index);
    else
      scrollBar.Adjust(index + 1);
  }

  public void HideItem()
  {
    // totalCount counts unequipped filled slots up to the first empty one. Equipped slots in that
    // range are hidden instead.
    int totalCount = 0;
    foreach (ShopItemCtrl item in itemList)
    {
      if (item.count == 0)
        break;
        
      if (item.itemInfo.isEquiped)
        item.Hide();
      else
        totalCount++;
    }
    
    // Empty slots are shown until the visible total reaches page. Example: 2 unequipped items lead
    // to 4 empties being shown.
    if (totalCount < page)
    {
      int count = 0;
      foreach (ShopItemCtrl item in itemList)
      {
        if (item.count == 0)
        {
          item.Show();
          count++;
        }
        
        if (count == page - totalCount)
          break;
      }
    }
    
    itemGrid.repositionNow = true;
    RefreshItem(totalCount);
  }
  
  private void RefreshItem(int index)
  {
    StartCoroutine("Refresh", index);
  }
  
  private IEnumerator Refresh(int index)
  {
    // Two end-of-frame waits let the grid reposition requested in HideItem take effect before the
    // scroll bar is adjusted to the count.
    yield return new WaitForEndOfFrame();
    yield return new WaitForEndOfFrame();
    scrollBar.Adjust(index);
  }

  public bool CheckDownload()
  {
    foreach (ShopItemCtrl item in itemList)
    {
      if (item.IsCheck())
        return true;
    }
    return false;
  }
  
  public void DownloadItem()
  {
    foreach (ShopItemCtrl item in itemList)
    {
      if (item.IsCheck())
        item.DownloadItem();        
    }
  }

  public void EnableCheck()
  {
    foreach (ShopItemCtrl item in itemList)
      item.EnableCheck();
  }
  
  public void DisableCheck()
  {
    foreach (ShopItemCtrl item in itemList)
      item.DisableCheck();
  }
  
  public float GetTotalPrice()
  {
    float totalPrice = 0;
    foreach (ShopItemCtrl item in itemList)
    {
      if (item.IsCheck())
        totalPrice += item.GetPrice();
    }
    return totalPrice;
  }
  
  public void ResetHover()
  {
    // ResetHover can be called before Init, while itemList is still null.
    if (itemList == null)
      return;
      
    foreach (ShopItemCtrl shopItem in itemList)
      shopItem.ResetHover();
  }
}
