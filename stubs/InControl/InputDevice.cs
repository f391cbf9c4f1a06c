// Stand-in for InControl's InputDevice (InControl is not available here): a set of controls by type,
// whose values the host sets.
using System.Collections.Generic;

namespace InControl
{
	public class InputDevice
	{
		readonly Dictionary<InputControlType, InputControl> controls = new Dictionary<InputControlType, InputControl>();

		public InputControl GetControl(InputControlType type)
		{
			// Any control type gives a working control here, made on its first request and kept,
			// so a value the host sets is seen by later reads; InControl's device instead gives
			// InputControl.Null for a control it lacks.
			if (!controls.TryGetValue(type, out InputControl control)) controls[type] = control = new InputControl();
			return control;
		}

		public InputControl LeftStickX { get { return GetControl(InputControlType.LeftStickX); } }
		public InputControl LeftStickY { get { return GetControl(InputControlType.LeftStickY); } }
		public InputControl RightStickX { get { return GetControl(InputControlType.RightStickX); } }
		public InputControl RightStickY { get { return GetControl(InputControlType.RightStickY); } }
		public InputControl RightStickButton { get { return GetControl(InputControlType.RightStickButton); } }
		public InputControl LeftTrigger { get { return GetControl(InputControlType.LeftTrigger); } }
		public InputControl RightTrigger { get { return GetControl(InputControlType.RightTrigger); } }
		public InputControl DPadUp { get { return GetControl(InputControlType.DPadUp); } }
		public InputControl DPadDown { get { return GetControl(InputControlType.DPadDown); } }
		public InputControl DPadLeft { get { return GetControl(InputControlType.DPadLeft); } }
		public InputControl DPadRight { get { return GetControl(InputControlType.DPadRight); } }
		public InputControl Action1 { get { return GetControl(InputControlType.Action1); } }
		public InputControl Action2 { get { return GetControl(InputControlType.Action2); } }
		public InputControl Action3 { get { return GetControl(InputControlType.Action3); } }
		public InputControl Action4 { get { return GetControl(InputControlType.Action4); } }
		public bool MenuWasPressed { get { return GetControl(InputControlType.Menu).WasPressed; } }
	}
}
