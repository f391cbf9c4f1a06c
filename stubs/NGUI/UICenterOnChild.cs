// Stand-in for NGUI's UICenterOnChild (NGUI is not available here): CenterOn moves the panel above it so the
// target sits at the panel's center, at once rather than with a spring.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	GameObject mCenteredObject;

	public GameObject centeredObject { get { return mCenteredObject; } }

	public void CenterOn(Transform target)
	{
		UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
		if (panel == null || target == null) return;
		Transform pt = panel.transform;
		Vector3 offset = pt.InverseTransformPoint(target.position) - (Vector3)panel.clipOffset;
		offset.z = 0f;
		pt.localPosition -= offset;
		panel.clipOffset += (Vector2)offset;
		mCenteredObject = target.gameObject;
	}
}
