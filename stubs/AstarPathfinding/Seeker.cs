// Stand-in for the A* Pathfinding Project's Seeker and TagMask (A* is not available here): the seeker keeps the tags it may
// cross.
using System;
using Pathfinding;
using UnityEngine;

public class Seeker : MonoBehaviour
{
	public TagMask traversableTags = new TagMask(-1, -1);
}

namespace Pathfinding
{
	// Bit masks of graph tags; the stand-in graph has no tags, so they are kept but do not restrict anything.
	[Serializable]
	public class TagMask
	{
		public int tagsChange;
		public int tagsSet;

		public TagMask() { }
		public TagMask(int change, int set) { tagsChange = change; tagsSet = set; }
	}
}
