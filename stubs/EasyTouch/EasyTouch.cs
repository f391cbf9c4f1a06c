// Stand-in for EasyTouch's EasyTouch and Gesture (EasyTouch is not available here): keeps the reserved GUI
// areas and raises the pinch events for the pinches the host plays.
using System.Collections.Generic;
using UnityEngine;

public class Gesture
{
	public float deltaPinch;
	public bool isHoverReservedArea;
}

public class EasyTouch : MonoBehaviour
{
	public delegate void PinchInHandler(Gesture gesture);
	public delegate void PinchOutHandler(Gesture gesture);

	public static event PinchInHandler On_PinchIn;
	public static event PinchOutHandler On_PinchOut;

	static readonly List<Rect> reservedGuiAreas = new List<Rect>();

	public static void AddReservedGuiArea(Rect rect) { reservedGuiAreas.Add(rect); }
	public static void RemoveReservedGuiArea(Rect rect) { reservedGuiAreas.Remove(rect); }

	// Stand-in-only: the host plays a pinch at a screen position (pixels from the bottom left); reserved
	// areas are GUI rects (from the top left).
	public static void PinchIn(Vector2 position, float deltaPinch)
	{
		Gesture gesture = MakeGesture(position, deltaPinch);
		if (On_PinchIn != null) On_PinchIn(gesture);
	}
	public static void PinchOut(Vector2 position, float deltaPinch)
	{
		Gesture gesture = MakeGesture(position, deltaPinch);
		if (On_PinchOut != null) On_PinchOut(gesture);
	}

	static Gesture MakeGesture(Vector2 position, float deltaPinch)
	{
		var guiPoint = new Vector2(position.x, Screen.height - position.y);
		return new Gesture { deltaPinch = deltaPinch, isHoverReservedArea = reservedGuiAreas.Exists(r => r.Contains(guiPoint)) };
	}
}
