// Stand-in for Curvy's SplinePathMeshBuilder (Curvy is not available here): builds no mesh.
using UnityEngine;

public class SplinePathMeshBuilder : MonoBehaviour
{
	public void Refresh() { }
}
