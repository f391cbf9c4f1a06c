// Stand-in-only: reads prefab and asset files of Assets/Resources (Unity is not available here).
namespace UnityEngine
{
	internal static class ObjectTree
	{
		public static GameObject LoadPrefab(string json) { throw new System.NotImplementedException("prefab files"); }
		public static ScriptableObject LoadAsset(string json) { throw new System.NotImplementedException("asset files"); }
	}
}
