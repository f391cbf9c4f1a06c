// Stand-in for NGUI's UIScrollView (NGUI is not available here): keeps its wheel factor; content bounds are not
// measured, so positioning and scroll bar updates leave the bars' own values as they are.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public float scrollWheelFactor = 0.25f;

	public void ResetPosition() { }
	public void UpdatePosition() { }
	public void UpdateScrollbars(bool recalculateBounds) { }
}
