// Stand-in for the A* Pathfinding Project's AstarPath, AstarData, NNInfo, NNConstraint and PathLog (A* is not available here):
// the loaded graph is a set of walkable rectangles on the ground plane (x, z), and GetNearest clamps a point onto it.
using System;
using System.Collections.Generic;
using System.Globalization;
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

		internal Vector3 ClosestPoint(Vector3 p)
		{
			if (walkable.Count == 0) return p;
			Vector3 best = p;
			float bestDist = float.MaxValue;
			foreach (Rect r in walkable)
			{
				float x = Mathf.Clamp(p.x, r.xMin, r.xMax), z = Mathf.Clamp(p.z, r.yMin, r.yMax);
				float d = (x - p.x) * (x - p.x) + (z - p.z) * (z - p.z);
				if (d < bestDist) { bestDist = d; best = new Vector3(x, p.y, z); }
			}
			return best;
		}
	}
}
