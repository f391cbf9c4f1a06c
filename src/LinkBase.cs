/*
 * Draws a link between two hub UI points as a spline. Its end control points sit on the hubs and
 * its middle points are spread evenly between them. OnEnable hides the renderer until DrawCurve
 * has rebuilt the spline mesh, so the curve never shows half-built. The spline field must already
 * be set on the object, since OnEnable runs during Instantiate, before SetLinkEnds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

[ExecuteInEditMode]
public class LinkBase : MonoBehaviour
{
	public Transform startTransform;
	public Transform endTransform;



	public CurvySpline spline;
	SplinePathMeshBuilder meshBuilder;
	Guid guid;

	Vector3[] linePoints;
	GUILineRenderer myAdvancedLine;


	public void SetLinkEnds(Transform startT, Transform endT)
	{
		startTransform = startT;
		endTransform = endT;

		//p = p0(1 - t), to use linear interpolation between the ends,
		//regenerate the links on spline since the transformation between mapping will change
		spline = GetComponentInChildren<CurvySpline>();
		StartCoroutine(LineUpMiddleControls());
	}

	IEnumerator LineUpMiddleControls()
	{
		// Control points can only be moved once the spline has initialized.
		while(!spline.IsInitialized)
		{
			yield return null;
		}


		spline.ControlPoints[0].Position = startTransform.position;
		spline.ControlPoints[spline.ControlPointCount-1].Position = endTransform.position;

		spline.RefreshImmediately();

		int middlePointCount = spline.ControlPointCount - 2;

		Debug.Log("Middle point count : "+ middlePointCount);

		if(middlePointCount >0)
		{
			Vector3 direction = spline.ControlPoints[spline.ControlPointCount-1].Position - spline.ControlPoints[0].Position;
			// With four control points, two are in the middle; the step is a third of the span, so
			// they land at one third and two thirds.
			direction /= middlePointCount+1;
			
			for(int i = 1 ; i < spline.ControlPointCount-1 ; i++)
			{
				Vector3 interpolatedPoint = direction * i + spline.ControlPoints[0].Position;
				spline.ControlPoints[i].Position = interpolatedPoint;
			}	
		}
		// Refreshes again so the moved middle points take effect.
		spline.RefreshImmediately();
		yield break;
	}
	
	void Start()
	{
		spline.RefreshImmediately();
	}

	IEnumerator DrawCurve()
	{
		while(!spline.IsInitialized)
		{
			yield return null;
		}

		spline.RefreshImmediately();

		// Tells the level map UI the spline is ready; the mesh is rebuilt one frame later.
		StageManager.UI_control.ui_LevelMap.isSplineReady = true;
		yield return null;

		meshBuilder = spline.GetComponent<SplinePathMeshBuilder>();
		meshBuilder.Refresh();

		spline.GetComponent<Renderer>().enabled = true;
	}

	void OnEnable()
	{
		
		spline.GetComponent<Renderer>().enabled = false;
		
		StartCoroutine("DrawCurve");
	}

	void Update()
	{

	}
}
