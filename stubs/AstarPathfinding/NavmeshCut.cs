// Stand-in for the A* Pathfinding Project's NavmeshCut and TileHandlerHelper (A* is not available here): components the
// scripts find and switch; the stand-in graph is not cut by them.
using UnityEngine;

namespace Pathfinding
{
	public class NavmeshCut : MonoBehaviour { }

	public class TileHandlerHelper : MonoBehaviour { }
}
