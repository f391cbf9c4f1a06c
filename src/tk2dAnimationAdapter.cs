/*
 * Copies the public color and scale fields onto a tk2d sprite and/or text mesh on the same object
 * each frame, also in edit mode. Start seeds color from whichever component exists, with the text
 * mesh's color winning if both are present; scale is not seeded.
 */
using UnityEngine;

[ExecuteInEditMode]
public class tk2dAnimationAdapter : MonoBehaviour {
	
	tk2dBaseSprite sprite;
	tk2dTextMesh textMesh;
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	
	// Use this for initialization
	void Start () {
		sprite = GetComponent<tk2dBaseSprite>();
		textMesh = GetComponent<tk2dTextMesh>();
		
		if(sprite != null)
			color = sprite.color;
		if(textMesh != null)
			color = textMesh.color;
	}
	
	// Update is called once per frame
	void Update () {
		DoUpdate();
	}
	
	void DoUpdate () {
		if(sprite != null) {
			if(sprite.color != color || sprite.scale != scale) {
				sprite.color = color;
				sprite.scale = scale;
			}
		}
		
		if(textMesh != null) {
			if(textMesh.color != color || textMesh.scale != scale) {
				if(textMesh.color != color) //lazy update
					textMesh.color = color;
				if(textMesh.scale != scale)
					textMesh.scale = scale;
				// Commit applies the pending changes and is reached only when color or scale
				// differs.
				textMesh.Commit();
			}
		}
	}
	
}
