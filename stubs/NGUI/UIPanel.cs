// Stand-in for NGUI's UIPanel (NGUI is not available here): keeps its alpha and the offset of its clip region.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	[SerializeField] float mAlpha = 1f;
	[SerializeField] Vector2 mClipOffset;

	public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
	public Vector2 clipOffset { get { return mClipOffset; } set { mClipOffset = value; } }
}
