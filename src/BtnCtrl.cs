/*
 * Restyles a button's child label in response to NGUI hover, press and drag callbacks, and can
 * gray the label out or play a delayed, scripted click. Awake captures the label's original color,
 * effect and font size, and every restore (Init, release, Enable) returns to those captured
 * values.
 */
using UnityEngine;
using System.Collections;

public class BtnCtrl : MonoBehaviour {

    public delegate void ClickHandler();

    private UILabel label;
    private int size;
    private Color color;
    private UILabel.Effect effect;
    private Color gray;
    private bool enable;
    private UIButton button;
	
	private void Awake () {
        label = transform.Find("Label").GetComponent<UILabel>();

        size = label.fontSize;
        color = label.color;
        effect = label.effectStyle;
        // Each channel is halved, so a white label grays to (0.5, 0.5, 0.5); the three-argument
        // constructor sets alpha to 1.
        gray = new Color(color.r / 2, color.g / 2, color.b / 2);
        enable = true;

        button = GetComponent<UIButton>();
	}

    public void Init()
    {
        label.color = color;
        label.effectStyle = effect;
        label.fontSize = size;
    }

    public void OnHover(bool hover)
    {
        if (enable == false)
            return;

        if (hover)
        {
            label.color = Color.black;
            label.effectStyle = UILabel.Effect.None;
        }
        else
        {
            label.color = color;
            label.effectStyle = effect;
        }
    }

    public void OnPress(bool press)
    {
        if (enable == false)
            return;

        if(press)
        {
            label.color = Color.black;
            label.effectStyle = UILabel.Effect.None;
            // The text shrinks by one point while held, so 20 becomes 19, and goes back to the
            // captured size on release.
            label.fontSize = size - 1;
        }
        else
        {
            label.color = color;
            label.effectStyle = effect;
            label.fontSize = size;
        }
    }

    public void OnDragOver()
    {
        OnPress(true);
    }

    public void OnDragOut()
    {
        OnPress(false);
    }

    public void Enable()
    {
        enable = true;
        // OnPress(false) runs after the flag is set, so it restores the captured look and undoes
        // the gray.
        OnPress(false);
    }

    public void Disable()
    {
        enable = false;
        label.color = gray;
    }

    public void ForceClick(ClickHandler handler)
    {
        // There is no enable check here, so a disabled button still shows the pressed look; the
        // handler runs 0.5 s later from Click.
        button.SetState(UIButtonColor.State.Pressed, true);
        OnPress(true);

        this.StartCoroutine("Click", handler);
    }

    private IEnumerator Click(ClickHandler handler)
    {
        yield return new WaitForSeconds(0.5f);

        handler();
    }
}
