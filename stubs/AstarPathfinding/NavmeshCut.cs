// Stand-in for the A* Pathfinding Project's NavmeshCut and TileHandlerHelper (A* is not available here): while a cut is
// enabled on an active object, the stand-in graph leaves out its footprint, the x/z bounds of the collider on its object.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
	public class NavmeshCut : MonoBehaviour
	{
		// The cuts enabled on active objects; those of a cleared scene stay here destroyed (null) until the graph drops them.
		internal static readonly List<NavmeshCut> enabledCuts = new List<NavmeshCut>();

		void OnEnable() { enabledCuts.Add(this); }
		void OnDisable() { enabledCuts.Remove(this); }

		// The footprint as a Rect with x/y = xmin/zmin, like AstarData.walkable; false when the object has no collider.
		internal bool GetFootprint(out Rect footprint)
		{
			Collider c = GetComponent<Collider>();
			footprint = c == null ? new Rect() : new Rect(c.bounds.min.x, c.bounds.min.z, c.bounds.size.x, c.bounds.size.z);
			return c != null;
		}
	}

	public class TileHandlerHelper : MonoBehaviour { }
}
