using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The loot tags: each tag names the item assets (paths under Unity_Asset_Files) it can give.
/// </summary>
public class ItemTags : ScriptableObject {

	[System.Serializable]
	public class Tag
	{
		public string Name;
		public List<string> Items = new List<string>();
	}

	public List<Tag> Tags = new List<Tag>();

	/// <summary>
	/// Index of the tag with that name, or -1 when there is none.
	/// </summary>
	public int FindTag(string tagName)
	{
		return Tags.FindIndex(t => t.Name == tagName);
	}
}
