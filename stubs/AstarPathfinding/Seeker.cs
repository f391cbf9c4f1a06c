// Stand-in for the A* Pathfinding Project's Seeker, TagMask and Path (A* is not available here): a path is the straight line
// between the start and end points, each clamped onto the loaded graph.
using System;
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;

public class Seeker : MonoBehaviour
{
	public TagMask traversableTags = new TagMask(-1, -1);

	public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback = null)
	{
		var path = new Path();
		if (AstarPath.active == null) path.error = true;
		else path.vectorPath.AddRange(new[] { AstarPath.active.GetNearest(start).clampedPosition, AstarPath.active.GetNearest(end).clampedPosition });
		if (callback != null) callback(path);
		return path;
	}
}

namespace Pathfinding
{
	public delegate void OnPathDelegate(Path p);

	public class Path
	{
		public List<Vector3> vectorPath = new List<Vector3>();
		public bool error;
	}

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
