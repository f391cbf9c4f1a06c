// Stand-in for Curvy's CurvySpline and CurvySplineSegment (Curvy is not available here): the control points
// are the child objects holding a CurvySplineSegment, in child order; the spline is initialized on Start.
// No curve is approximated: refreshing computes nothing.
using System.Collections.Generic;
using UnityEngine;

public class CurvySpline : MonoBehaviour
{
	bool initialized;

	public bool IsInitialized { get { return initialized; } }

	public List<CurvySplineSegment> ControlPoints
	{
		get
		{
			var points = new List<CurvySplineSegment>();
			for (int i = 0; i < transform.childCount; i++)
			{
				CurvySplineSegment segment = transform.GetChild(i).GetComponent<CurvySplineSegment>();
				if (segment != null) points.Add(segment);
			}
			return points;
		}
	}

	public int ControlPointCount { get { return ControlPoints.Count; } }

	void Start() { initialized = true; }

	public void RefreshImmediately() { }
}

public class CurvySplineSegment : MonoBehaviour
{
	public Vector3 Position { get { return transform.position; } set { transform.position = value; } }
}
