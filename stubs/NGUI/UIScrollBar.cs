// Stand-in for NGUI's UIScrollBar (NGUI is not available here): keeps its value, clamped to 0..1.
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
	[SerializeField] protected float mValue = 1f;

	public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}
