// Stand-in for NGUI's UILabel (NGUI is not available here): keeps its text (color markup included), font size and effect style.
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline }

	[SerializeField] string mText = "";
	[SerializeField] int mFontSize = 16;
	[SerializeField] Effect mEffectStyle = Effect.None;

	public string text { get { return mText; } set { mText = value ?? ""; } }
	public int fontSize { get { return mFontSize; } set { mFontSize = value; } }
	public Effect effectStyle { get { return mEffectStyle; } set { mEffectStyle = value; } }
}
