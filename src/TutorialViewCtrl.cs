/*
 * Hides every child tutorial page in Awake and shows the first one, since selectedIndex starts at
 * 0. Select swaps the shown page only when the index changes.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialViewCtrl : MonoBehaviour
{
  private List<TutorialPageCtrl> pageList;
  private int selectedIndex;

  private void Awake()
  {
    pageList = new List<TutorialPageCtrl>();
    foreach (TutorialPageCtrl page in GetComponentsInChildren<TutorialPageCtrl>())
    {
      pageList.Add(page);
      page.Hide();
    }
    // Needs at least one child page, or this index throws.
    pageList[selectedIndex].Show();
  }
  
  public void Select(int index)
  {
    if (selectedIndex == index)
      return;
    pageList[selectedIndex].Hide();
    selectedIndex = index;
    pageList[selectedIndex].Show();
  }
}
