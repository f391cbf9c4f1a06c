/*
 * Shows and hides one tutorial panel through static members, so the panel registered by the last
 * Awake is the one controlled. Show stores a callback that Close invokes after hiding the panel.
 * Tab clicks pass through to the tab view, and Start hides the panel.
 */
using UnityEngine;

public class TutorialCtrl : MonoBehaviour
{
  public delegate void TutorialHandler();

  private static UIWidget tutorial;
  private static TutorialHandler handler;
  
  private TutorialViewCtrl tabView;

  private void Awake()
  {    
    tutorial = GetComponent<UIWidget>();
    tabView = transform.Find("TabView").GetComponent<TutorialViewCtrl>();
  }

  private void Start()
  {
    Hide();
  }

  public static void Show(TutorialHandler callback)
  {
    tutorial.gameObject.SetActive(true);
    handler = callback;
  }
  
  public static void Hide()
  {
    tutorial.gameObject.SetActive(false);
  }
  
  public void Close()
  {
    Hide();
    handler();
  }
  
  public static bool IsShow()
  {
    return tutorial.gameObject.activeSelf;
  }
  
  public void OnTabClick(int index)
  {
    tabView.Select(index);
  }
}
