// Stand-in for NGUI's UISprite (NGUI is not available here): keeps its sprite name and fill amount.
using UnityEngine;

public class UISprite : UIWidget
{
	[SerializeField] string mSpriteName;
	[SerializeField] float mFillAmount = 1f;

	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}
