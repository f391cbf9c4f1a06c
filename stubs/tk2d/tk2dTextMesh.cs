// Stand-in for 2D Toolkit's tk2dTextMesh (tk2d is not available here): keeps the text, colour and scale set on it.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	[SerializeField] string _text = "";
	[SerializeField] Color _color = Color.white;
	[SerializeField] Vector3 _scale = Vector3.one;

	public string text { get { return _text; } set { _text = value; } }
	public Color color { get { return _color; } set { _color = value; } }
	public Vector3 scale { get { return _scale; } set { _scale = value; } }

	// Builds the mesh in the real library; here there is no mesh, the values above are all there is.
	public void Commit() { }
}
