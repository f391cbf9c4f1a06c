// Stand-in for InControl's InputManager (InControl is not available here): holds the active device,
// whose controls the host sets.
namespace InControl
{
	public static class InputManager
	{
		static InputDevice activeDevice = new InputDevice();

		public static InputDevice ActiveDevice { get { return activeDevice; } }

		// Stand-in-only: the host makes a device active, or a fresh one with no input when given null.
		public static void SetActiveDevice(InputDevice device) { activeDevice = device ?? new InputDevice(); }
	}
}
