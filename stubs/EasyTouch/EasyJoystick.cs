// Stand-in for EasyTouch's EasyJoystick (EasyTouch is not available here): keeps the axis the host sets.
using UnityEngine;

public class EasyJoystick : MonoBehaviour
{
	[SerializeField] Vector2 joystickAxis;

	// The setter is Stand-in-only: the host moves the joystick.
	public Vector2 JoystickAxis { get { return joystickAxis; } set { joystickAxis = value; } }
}
