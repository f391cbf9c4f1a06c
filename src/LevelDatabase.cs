/*
 * Stores pools of level scene names in five numbered collections and hands them out at random
 * without repeats.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class LevelDatabase : ScriptableObject
{
	[System.Serializable]
	public class RandomLevels
	{
		public List <string> randomLevels;
		
		public RandomLevels()
		{
			randomLevels = new List<string>();
		}
		
		public void Add(string hubToAdd)
		{
			randomLevels.Add(hubToAdd);
		}
	}

	public List <RandomLevels> levelCollection;
	
	public void Init()
	{
		levelCollection = new List<RandomLevels>();
		
		// Five collections, indexed by the area numbers that LevelManager passes as slot.
		for(int i = 0; i < 5; i++)
		{
			levelCollection.Add(new RandomLevels());
		}
	}
	public void Add_RandomHub(string levelToAdd, int collectionIndex)
	{
		levelCollection[collectionIndex].Add(levelToAdd);
	}
	public void Remove_RandomHub(string levelToRemove, int collectionIndex)
	{
		levelCollection[collectionIndex].randomLevels.Remove(levelToRemove);
	}
	public void Copy_LevelData(LevelDatabase target)
	{
		// Appends rather than replaces, so the target needs at least as many collections (from
		// Init), and copying twice doubles the entries.
		for(int i = 0; i < levelCollection.Count; i++)
		{
			foreach(string s in levelCollection[i].randomLevels)
			{
				target.levelCollection[i].randomLevels.Add(s);
			}
		}
	}

	public string GetRandomLevel(int slot)
	{
		int count = levelCollection[slot].randomLevels.Count;

		if(count > 0)
		{
			string level = levelCollection[slot].randomLevels[Random.Range(0, levelCollection[slot].randomLevels.Count)];
			
			// Removing the pick hands each name out once per database; an empty pool logs a
			// warning and returns string.Empty.
			levelCollection[slot].randomLevels.Remove(level);
			
			return level;
		}
		else
		{
			Debug.LogWarning("There are no more levels available in the pool!");
			
			return string.Empty;
		}
	}
}
