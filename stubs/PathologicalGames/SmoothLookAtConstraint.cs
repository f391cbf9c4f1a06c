// Stand-in for the UnityConstraints SmoothLookAtConstraint (PathologicalGames, not available here): turns its transform smoothly toward its target each frame.
using UnityEngine;

namespace PathologicalGames
{
	public class SmoothLookAtConstraint : MonoBehaviour
	{
		public Transform target;
		public float speed = 1f;

		void LateUpdate()
		{
			if (target == null) return;
			Vector3 dir = target.position - transform.position;
			if (dir == Vector3.zero) return;
			transform.rotation = Interpolate(transform.rotation, Quaternion.LookRotation(dir, Vector3.up), Mathf.Clamp01(Time.deltaTime * speed));
		}

		static Quaternion Interpolate(Quaternion a, Quaternion b, float t)
		{
			if (Quaternion.Dot(a, b) < 0f) b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
			return Quaternion.Normalize(new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t));
		}
	}
}
