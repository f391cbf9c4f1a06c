// Stand-in for InControl's InputControl and InputControlType (InControl is not available here): a control
// keeps the value the host sets; a press shows in WasPressed for the next engine frame only.
using UnityEngine;

namespace InControl
{
	public enum InputControlType
	{
		LeftStickX, LeftStickY, RightStickX, RightStickY, RightStickButton,
		LeftTrigger, RightTrigger,
		DPadUp, DPadDown, DPadLeft, DPadRight,
		Action1, Action2, Action3, Action4,
		Menu
	}

	public class InputControl
	{
		float value;
		int changeFrame = -1;

		public float Value { get { return value; } }
		public bool IsPressed { get { return value != 0f; } }
		// The frame counter stands in for InControl's per-frame update: a change made during frame N
		// or between frames N and N+1 is seen in frame N+1 alone.
		public bool WasPressed { get { return IsPressed && Time.frameCount == changeFrame; } }

		// Stand-in-only setters for the host.
		public void SetValue(float newValue)
		{
			bool was = IsPressed;
			value = newValue;
			if (IsPressed != was) changeFrame = Time.frameCount + 1;
		}
		public void SetPressed(bool pressed) { SetValue(pressed ? 1f : 0f); }
	}
}
