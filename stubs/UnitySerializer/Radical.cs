// Stand-in for Unity Serializer's Radical helpers (the library is not available here).
using UnityEngine;

public static class Radical
{
	// Destroys every child of the transform (deferred, like Object.Destroy).
	public static void DestroyChildren(this Transform parent)
	{
		foreach (Transform child in parent) Object.Destroy(child.gameObject);
	}
}
