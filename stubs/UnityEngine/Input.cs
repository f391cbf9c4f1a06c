// Stand-in for UnityEngine.Input (Unity is not available here): what the host sets. Keys and
// buttons set down hold GetKeyDown/GetButtonDown for the next frame only.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		Mouse0 = 323, Mouse1, Mouse2
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly HashSet<string> buttons = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Vector3 mousePosition { get; set; }
		public static Vector3 acceleration { get; set; }
		public static bool anyKeyDown { get { return down.Count > 0; } }

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		/// <summary>
		/// A button the host never set gives false here, unlike Unity, which throws an
		/// ArgumentException for a button not set up in the Input Manager.
		/// </summary>
		public static bool GetButton(string name) { return buttons.Contains(name); }
		/// <summary>
		/// Likewise an unset axis gives 0 here, where Unity throws.
		/// </summary>
		public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0f; }
		public static bool GetMouseButton(int button) { return held.Contains(KeyCode.Mouse0 + button); }
		/// <summary>
		/// Always empty in this stub, unlike Unity, which names the connected joysticks.
		/// </summary>
		public static string[] GetJoystickNames() { return new string[0]; }

		// Stand-in-only setters for the host.
		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed && held.Add(key)) down.Add(key);
			if (!pressed && held.Remove(key)) up.Add(key);
		}
		public static void SetButton(string name, bool pressed) { if (pressed) buttons.Add(name); else buttons.Remove(name); }
		public static void SetAxis(string name, float value) { axes[name] = value; }

		internal static void EndFrame() { down.Clear(); up.Clear(); }
		internal static void Reset()
		{
			held.Clear(); down.Clear(); up.Clear(); buttons.Clear(); axes.Clear();
			mousePosition = acceleration = Vector3.zero;
		}
	}
}
