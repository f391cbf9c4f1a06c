/*
 * A tutorial tab that reports left clicks to its strip and toggles its own look. When selected it
 * shows the highlight sprite with black, plain text; when deselected it restores the label colour
 * and effect captured in Awake.
 */
using UnityEngine;

public class TutorialTabCtrl : MonoBehaviour 
{
  private TutorialTabStripCtrl tabStrip;
  private UISprite select;
  private UILabel title;

  private Color color;
  private UILabel.Effect effect;
  
  private void Awake()
  {
    select = transform.Find("Select").GetComponent<UISprite>();
    title = transform.Find("Title").GetComponent<UILabel>();

    color = title.color;
    effect = title.effectStyle;
  }
  
  private void Start()
  {
    tabStrip = GetComponentInParent<TutorialTabStripCtrl>();
  }
  
  private void OnClick()
  {
    // Right-clicks (NGUI touch ID -2) are ignored.
    if (UICamera.currentTouchID == -2)
      return;
     
    tabStrip.OnTabClick(this);
  }
  
  public void Select()
  {       
    select.enabled = true;
    title.color = Color.black;
    title.effectStyle = UILabel.Effect.None;
  }
  
  public void Deselect()
  {    
    select.enabled = false;
    title.color = color;
    title.effectStyle = effect;
  }
}
