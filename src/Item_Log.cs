using UnityEngine;

/// <summary>
/// A journal log item; logContent is the text the journal shows.
/// </summary>
[System.Serializable]
public class Item_Log : Item
{
	public TextAsset logContent;
}
