// Stand-in for NGUI's UIGrid (NGUI is not available here): parents and orders its children and lays them out in
// rows or columns of cellWidth x cellHeight, maxPerLine to a line, when asked to reposition.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }
	public enum Sorting { None, Alphabetic, Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive;

	bool mReposition;
	bool mStarted;

	public bool repositionNow
	{
		get { return mReposition; }
		set { if (value) { mReposition = true; enabled = true; } }
	}

	public List<Transform> GetChildList()
	{
		var list = new List<Transform>();
		foreach (Transform t in transform)
			if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
		switch (sorting)
		{
			case Sorting.Alphabetic: return list.OrderBy(t => t.name, System.StringComparer.Ordinal).ToList();
			case Sorting.Horizontal: return list.OrderBy(t => t.localPosition.x).ToList();
			case Sorting.Vertical: return list.OrderBy(t => -t.localPosition.y).ToList();
		}
		return list;
	}

	public void AddChild(Transform trans)
	{
		if (trans == null) return;
		trans.parent = transform;
		Reposition();
	}

	void Start()
	{
		mStarted = true;
		Reposition();
		enabled = false;
	}

	void Update()
	{
		if (mReposition) Reposition();
		enabled = false;
	}

	/// <summary>
	/// Cells are laid from the grid's local origin and moved at once; NGUI's UIGrid also offsets
	/// them by its pivot and can animate the move, which this stub lacks.
	/// </summary>
	public void Reposition()
	{
		if (!mStarted && gameObject.activeInHierarchy) { mReposition = true; return; }
		mReposition = false;
		int x = 0, y = 0;
		foreach (Transform t in GetChildList())
		{
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, z)
				: new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}
}
