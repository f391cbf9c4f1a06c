/*
 * Collects every SpTabPageCtrl below it and forwards shop calls to the page at selectedIndex,
 * which Init(int) sets without a bounds check. Loading an inventory fills that page with the
 * inventory's containers and then runs HideItem. Downloading ends with the same HideItem pass, so
 * equipped items stay hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpTabViewCtrl : MonoBehaviour
{
  private List<SpTabPageCtrl> pageList;
  private int selectedIndex;

  private void Awake()
  {
    pageList = new List<SpTabPageCtrl>();
    foreach (SpTabPageCtrl page in GetComponentsInChildren<SpTabPageCtrl>())
      pageList.Add(page);
  }
  
  public void Init(int index)
  {
    selectedIndex = index;
  }
  
  public void Init(PlayerShopInventory inventory)
  {
    pageList[selectedIndex].Init(inventory.itemContainer);
    pageList[selectedIndex].HideItem();
  }
  
  public void DownloadItem()
  {
    pageList[selectedIndex].DownloadItem();
    pageList[selectedIndex].HideItem();
  }

  public bool CheckDownload()
  {
    return pageList[selectedIndex].CheckDownload();
  }
  
  public void EnableCheck()
  {
    pageList[selectedIndex].EnableCheck();
  }
  
  public void DisableCheck()
  {
    pageList[selectedIndex].DisableCheck();
  }
  
  public float GetTotalPrice()
  {
    return pageList[selectedIndex].GetTotalPrice();
  }
  
  public void ResetHover()
  {
    pageList[selectedIndex].ResetHover();
  }
}
