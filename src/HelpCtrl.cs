using UnityEngine;

/// <summary>
/// The help button: a click opens the tutorial, and the button stays off until it is closed.
/// </summary>
public class HelpCtrl : MonoBehaviour
{
  private UIButton button;

  private void Awake()
  {
    button = GetComponent<UIButton>();
  }

  private void OnClick()
  {
    if(TutorialCtrl.IsShow())
      return;

    button.isEnabled = false;
    TutorialCtrl.Show(Hide);
  }

  /// <summary>
  /// The tutorial was closed: the button works again.
  /// </summary>
  public void Hide()
  {
    button.isEnabled = true;
  }

  public void Enable()
  {
    button.isEnabled = true;
  }

  public void Disable()
  {
    button.isEnabled = false;
  }
}
