// Stand-in for NGUI's UITexture (NGUI is not available here): keeps the texture set on it.
using UnityEngine;

public class UITexture : UIWidget
{
	[SerializeField] Texture mTexture;

	public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
}
