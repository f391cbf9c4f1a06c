// Stand-in for Vectrosity's VectorLine (Vectrosity is not available here): keeps its points, colour, width
// and material on a line object that draws nothing; a timed line's object is destroyed when its time is up.
using System.Collections.Generic;
using UnityEngine;

namespace Vectrosity
{
	public class VectorLine
	{
		public List<Vector3> points3;
		public Color color;
		public float lineWidth = 1f;
		public GameObject vectorObject;

		VectorLine(string name, List<Vector3> points, Color color, float width)
		{
			points3 = points;
			this.color = color;
			lineWidth = width;
			vectorObject = new GameObject(name);
			vectorObject.AddComponent<MeshRenderer>();
		}

		public Material material
		{
			get { return vectorObject.renderer.sharedMaterial; }
			set { vectorObject.renderer.sharedMaterial = value; }
		}

		public static VectorLine SetLine3D(Color color, float time, params Vector3[] points)
		{
			var line = new VectorLine("Line", new List<Vector3>(points), color, 1f);
			line.Draw3D();
			if (time > 0f) Object.Destroy(line.vectorObject, time);
			return line;
		}

		public void Draw3D() { }
	}
}
