// Stand-in for Unity's immediate-mode GUI (Unity is not available here): nothing is drawn.
// The host clicks a button by its text (or texture name) for the next OnGUI pass; sliders and
// text areas keep their value.

namespace UnityEngine
{
	public static class GUI
	{
		static string clicked;
		public static Color color { get; set; } = Color.white;

		public static bool Button(Rect position, string text) { return Press(text); }
		public static bool Button(Rect position, Texture image) { return Press(image == null ? null : image.name); }
		static bool Press(string label)
		{
			if (label == null || label != clicked) return false;
			clicked = null;
			return true;
		}
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) { return value; }
		public static string TextArea(Rect position, string text) { return text; }

		// Stand-in-only, for the host.
		public static void Click(string label) { clicked = label; }
		internal static void EndFrame() { clicked = null; }
		internal static void Reset() { clicked = null; color = Color.white; }
	}
}
