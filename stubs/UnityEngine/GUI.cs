// Stand-in for Unity's immediate-mode GUI (Unity is not available here): nothing is drawn.
// The host clicks a button by its text (or texture name) for the next OnGUI pass, and may set
// the value a slider or text area at a given place returns.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		static string clicked;
		static readonly Dictionary<Vector2, object> values = new Dictionary<Vector2, object>();
		public static Color color { get; set; } = Color.white;

		public static bool Button(Rect position, string text) { return Press(text); }
		public static bool Button(Rect position, Texture image) { return Press(image == null ? null : image.name); }
		static bool Press(string label)
		{
			if (label == null || label != clicked) return false;
			clicked = null;
			return true;
		}
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			return values.TryGetValue(new Vector2(position.x, position.y), out object v) ? Mathf.Clamp((float)v, leftValue, rightValue) : value;
		}
		public static string TextArea(Rect position, string text)
		{
			return values.TryGetValue(new Vector2(position.x, position.y), out object v) ? (string)v : text;
		}

		// Stand-in-only, for the host.
		public static void Click(string label) { clicked = label; }
		public static void SetValue(Vector2 position, object value) { values[position] = value; }
		internal static void EndFrame() { clicked = null; }
		internal static void Reset() { clicked = null; values.Clear(); color = Color.white; }
	}
}
