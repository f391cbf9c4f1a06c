// Stand-in for NGUI's UIWidget (NGUI is not available here): keeps its color, alpha and depth; draws nothing.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected int mDepth;

	public Color color { get { return mColor; } set { mColor = value; } }
	public float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public int depth { get { return mDepth; } set { mDepth = value; } }
}
