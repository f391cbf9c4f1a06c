// Stand-in for NGUI's UIButton (NGUI is not available here): isEnabled switches its collider, and a click runs
// its onClick delegates.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	public override bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider col = collider;
			return col != null && col.enabled;
		}
		set
		{
			if (isEnabled == value) return;
			Collider col = collider;
			if (col != null)
			{
				col.enabled = value;
				SetState(value ? State.Normal : State.Disabled, false);
			}
			else enabled = value;
		}
	}

	protected virtual void OnClick()
	{
		if (isEnabled && UICamera.currentTouchID != -2 && UICamera.currentTouchID != -3) EventDelegate.Execute(onClick);
	}
}
