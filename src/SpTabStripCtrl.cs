/*
 * Drives a tab strip with left and right arrow buttons, though Awake registers only the Security1
 * tab. Init shows the chosen tab and disables the arrow at each end. Clicks move one step, clamped
 * to the list. SelectTab reports a real change to the parent ShopCtrl through OnSelectTab. With a
 * single tab, Init leaves both arrows disabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpTabStripCtrl : MonoBehaviour
{
  private UIButton left;
  private UIButton right;
  private List<SpTabCtrl> tabList;
  
  private ShopCtrl shop;
  private int selectedIndex;

  private void Awake()
  {
    left = transform.Find("Left").GetComponent<UIButton>();
    right = transform.Find("Right").GetComponent<UIButton>();
    tabList = new List<SpTabCtrl>();
    tabList.Add(transform.Find("Security1").GetComponent<SpTabCtrl>());
  }
  
  private void Start()
  {
    // shop is looked up in Start, so SelectTab must not run before Start.
    shop = GetComponentInParent<ShopCtrl>();
  }  
  
  public void Init(int index)
  {
    selectedIndex = index;
    foreach (SpTabCtrl tab in tabList)
      tab.Hide();
    tabList[selectedIndex].Show();
    left.isEnabled = true;
    right.isEnabled = true;
    if (selectedIndex == 0)
      left.isEnabled = false;
    if (selectedIndex == tabList.Count - 1)
      right.isEnabled = false;
  }
  
  private void SelectTab(int index)
  {
    // Re-selecting the current tab changes nothing and sends no OnSelectTab.
    if (index == selectedIndex)
      return;
    tabList[selectedIndex].Hide();
    selectedIndex = index;
    tabList[selectedIndex].Show();
    shop.OnSelectTab(selectedIndex);
  }
  
  public void OnLeftClick()
  {
    int index = selectedIndex;
    index--;
    if (index < 0)
      index = 0;
    SelectTab(index);
    right.isEnabled = true;
    if (index == 0)
      left.isEnabled = false;
  }
  
  public void OnRightClick()
  {
    int index = selectedIndex;
    index++;
    if (index > tabList.Count - 1)
      index = tabList.Count - 1;
    SelectTab(index);
    left.isEnabled = true;
    if (index == tabList.Count - 1)
      right.isEnabled = false;
  }
}
