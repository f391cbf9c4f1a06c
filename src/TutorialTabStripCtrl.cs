/*
 * Collects its child tabs in hierarchy order and selects the first one in Start. When a different
 * tab is clicked, it highlights that tab and passes the tab's list index to TutorialCtrl. That
 * index becomes the page index used by the tutorial view.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialTabStripCtrl : MonoBehaviour
{
  private TutorialCtrl tutorial;
  private List<TutorialTabCtrl> tabList;
  private int selectedIndex;

  private void Awake() 
  {
    tabList = new List<TutorialTabCtrl>();
    foreach (TutorialTabCtrl tab in GetComponentsInChildren<TutorialTabCtrl>())
      tabList.Add(tab);
  }
  
  private void Start()
  {
    tutorial = GetComponentInParent<TutorialCtrl>();
    Init(0);
  }
  
  public void Init(int index)
  {
    selectedIndex = index;
    SelectTab(selectedIndex);
  }
  
  public void OnTabClick(TutorialTabCtrl tab)
  {
    int index = tabList.IndexOf(tab);
    
    if (selectedIndex == index)
      return;
    
    selectedIndex = index;
    SelectTab(selectedIndex);
    tutorial.OnTabClick(selectedIndex);
  }
  
  private void SelectTab(int index)
  {
    // Every tab is deselected first, so exactly one tab ends up selected.
    foreach (TutorialTabCtrl tab in tabList)
      tab.Deselect();
    tabList[index].Select();
  }
}
