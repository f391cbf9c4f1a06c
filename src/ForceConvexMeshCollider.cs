/*
 * Makes the MeshCollider on this object convex when it wakes.
 */
using UnityEngine;

public class ForceConvexMeshCollider : MonoBehaviour
{
	private void Awake()
	{
		GetComponent<MeshCollider>().convex = true;
	}
}
