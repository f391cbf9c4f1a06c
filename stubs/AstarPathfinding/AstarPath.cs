// Stand-in for the A* Pathfinding Project's AstarPath, AstarData, NNInfo, NNConstraint and PathLog (A* is not available here):
// the loaded graph is a set of walkable rectangles on the ground plane (x, z), less the enabled NavmeshCuts' footprints, and
// GetNearest clamps a point onto it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Pathfinding;
using UnityEngine;

public class AstarPath : MonoBehaviour
{
	public static AstarPath active;
	public AstarData astarData = new AstarData();
	public PathLog logPathResults = PathLog.Normal;

	void Awake() { active = this; }
	void OnDestroy() { if (active == this) active = null; }

	public NNInfo GetNearest(Vector3 position) { return GetNearest(position, NNConstraint.Default); }
	// The graph is flat, so the distance is always measured on x/z (as with distanceXZ) and the point keeps its height.
	public NNInfo GetNearest(Vector3 position, NNConstraint constraint) { return new NNInfo { clampedPosition = astarData.ClosestPoint(position) }; }
}

// In the scripts NNInfo is used without "using Pathfinding;", so it is in the global namespace here.
public struct NNInfo
{
	public Vector3 clampedPosition;
}

namespace Pathfinding
{
	public enum PathLog { None, Normal, Heavy, InGame, OnlyErrors }

	public class NNConstraint
	{
		public bool distanceXZ;
		public static NNConstraint Default { get { return new NNConstraint(); } }
	}

	[Serializable]
	public class AstarData
	{
		// Stand-in-only: the walkable areas, each a Rect with x/y = xmin/zmin and width/height along x/z. No areas means no graph.
		public List<Rect> walkable = new List<Rect>();

		// The stand-in's graph file (Data/NavMesh/<scene>.nav): UTF-8 text, one walkable rectangle a line as
		// "xmin zmin xmax zmax" in world units; blank lines and lines starting with '#' are skipped.
		public void DeserializeGraphs(byte[] bytes)
		{
			walkable.Clear();
			foreach (string raw in Encoding.UTF8.GetString(bytes).Split('\n'))
			{
				string line = raw.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				string[] v = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if (v.Length != 4) throw new FormatException("Graph line is not 'xmin zmin xmax zmax': " + line);
				float x0 = Parse(v[0]), z0 = Parse(v[1]), x1 = Parse(v[2]), z1 = Parse(v[3]);
				walkable.Add(new Rect(Math.Min(x0, x1), Math.Min(z0, z1), Math.Abs(x1 - x0), Math.Abs(z1 - z0)));
			}
		}

		static float Parse(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		// The nearest walkable point that no enabled cut covers (a cut's edge is walkable). It lies where p's x or z, or the x
		// or z of an area's or a cut's edge, meet, so only those points are tried.
		internal Vector3 ClosestPoint(Vector3 p)
		{
			if (walkable.Count == 0) return p;
			List<Rect> cuts = new List<Rect>();
			NavmeshCut.enabledCuts.RemoveAll(cut => cut == null);
			foreach (NavmeshCut cut in NavmeshCut.enabledCuts)
				if (cut.GetFootprint(out Rect footprint)) cuts.Add(footprint);
			List<float> xs = new List<float> { p.x }, zs = new List<float> { p.z };
			foreach (Rect r in walkable.Concat(cuts)) { xs.Add(r.xMin); xs.Add(r.xMax); zs.Add(r.yMin); zs.Add(r.yMax); }
			Vector3 best = p;
			float bestDist = float.MaxValue;
			foreach (float x in xs)
				foreach (float z in zs)
				{
					float d = (x - p.x) * (x - p.x) + (z - p.z) * (z - p.z);
					if (d < bestDist && Holds(walkable, x, z, true) && !Holds(cuts, x, z, false)) { bestDist = d; best = new Vector3(x, p.y, z); }
				}
			return best;
		}

		// True when one of the rects holds (x, z), also on its edge where edges is set.
		static bool Holds(List<Rect> rects, float x, float z, bool edges)
		{
			foreach (Rect r in rects)
				if (edges ? x >= r.xMin && x <= r.xMax && z >= r.yMin && z <= r.yMax : x > r.xMin && x < r.xMax && z > r.yMin && z < r.yMax)
					return true;
			return false;
		}
	}
}
