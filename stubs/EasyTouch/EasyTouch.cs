// Stand-in for EasyTouch's EasyTouch and Gesture (EasyTouch is not available here): keeps the reserved GUI
// areas and the pinch events; no touch screen pinches here.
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
}
