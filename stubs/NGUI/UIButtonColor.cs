// Stand-in for NGUI's UIButtonColor (NGUI is not available here): tints its target widget by state (normal,
// hover, pressed, disabled) at once, and keeps the widget's default color for the normal state.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }

	public GameObject tweenTarget;
	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
	public Color disabledColor = Color.grey;

	protected State mState = State.Normal;
	Color mDefaultColor = Color.white;
	bool mInitDone;

	public State state { get { return mState; } set { SetState(value, false); } }
	public virtual bool isEnabled { get { return enabled; } set { enabled = value; } }

	protected virtual void Start() { Init(); }

	void Init()
	{
		if (mInitDone) return;
		mInitDone = true;
		if (tweenTarget == null) tweenTarget = gameObject;
		UIWidget w = tweenTarget.GetComponent<UIWidget>();
		if (w != null) mDefaultColor = w.color;
	}

	/// <summary>
	/// The instant argument is ignored in this stub: the tint is set at once, unlike NGUI, which
	/// tweens the color over its duration unless instant is true.
	/// </summary>
	public void SetState(State state, bool instant)
	{
		Init();
		mState = state;
		Tint(state == State.Hover ? hover : state == State.Pressed ? pressed : state == State.Disabled ? disabledColor : mDefaultColor);
	}

	void Tint(Color c)
	{
		UIWidget w = tweenTarget != null ? tweenTarget.GetComponent<UIWidget>() : null;
		if (w != null) w.color = c;
	}

	protected virtual void OnHover(bool isOver)
	{
		if (isEnabled) SetState(isOver ? State.Hover : State.Normal, false);
	}

	protected virtual void OnPress(bool isPressed)
	{
		if (isEnabled) SetState(isPressed ? State.Pressed : UICamera.hoveredObject == gameObject ? State.Hover : State.Normal, false);
	}
}
