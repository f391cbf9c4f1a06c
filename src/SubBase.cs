/*
 * Holds the scene, data file and display name of one sub-level of a hub; LevelManager fills these
 * in for random subs when it generates the map.
 */
using UnityEngine;


[System.Serializable]
[DoNotSerializePublic]
public class SubBase
{
	[SerializeThis]
	public string subName;

	[SerializeThis]
	public string subSceneName;

	[SerializeThis]
	public string subDataName;
	
	/// <summary>
	/// Unlike the other fields this one has no SerializeThis mark; it is copied from the hub at map
	/// generation.
	/// </summary>
	public float difficulityLevel;
	
	[SerializeThis]
	public bool isRandomLevel = true;
	
	public SubBase(Transform parentHubTransform)
	{
		subName = string.Empty;
		subSceneName = string.Empty;
		subDataName = string.Empty;
	}
	public SubBase()
	{
		subName = string.Empty;
		subSceneName = string.Empty;
		subDataName = string.Empty;
	}
}
