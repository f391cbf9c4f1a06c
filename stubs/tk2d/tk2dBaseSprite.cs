// Stand-in for 2D Toolkit's tk2dBaseSprite and tk2dSprite (tk2d is not available here): keeps the sprite name, colour and scale; sorting goes to the renderer.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class tk2dBaseSprite : MonoBehaviour
{
	[SerializeField] Color _color = Color.white;
	[SerializeField] Vector3 _scale = Vector3.one;
	// Stand-in-only: the name last given to SetSprite (there is no sprite collection to look it up in).
	public string spriteName;

	public Color color { get { return _color; } set { _color = value; } }
	public Vector3 scale { get { return _scale; } set { _scale = value; } }
	public int SortingOrder { get { return renderer.sortingOrder; } set { renderer.sortingOrder = value; } }

	public void SetSprite(string name) { spriteName = name; }
}

public class tk2dSprite : tk2dBaseSprite
{
	public bool ignoreMaterialChange;
}
