// Stand-in for UnityEngine.Bounds (Unity is not available here): only the members the game's scripts and the collider stand-ins use.
using System;

namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 center;
		public Vector3 extents;

		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }

		public Vector3 size
		{
			get => extents * 2f;
			set => extents = value * 0.5f;
		}

		public Vector3 min => center - extents;
		public Vector3 max => center + extents;

		public bool Contains(Vector3 point)
		{
			Vector3 lo = min, hi = max;
			return point.x >= lo.x && point.x <= hi.x && point.y >= lo.y && point.y <= hi.y && point.z >= lo.z && point.z <= hi.z;
		}

		public bool Intersects(Bounds b)
		{
			return min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
		}

		public float SqrDistance(Vector3 point)
		{
			Vector3 lo = min, hi = max;
			float dx = Math.Max(0f, Math.Max(lo.x - point.x, point.x - hi.x));
			float dy = Math.Max(0f, Math.Max(lo.y - point.y, point.y - hi.y));
			float dz = Math.Max(0f, Math.Max(lo.z - point.z, point.z - hi.z));
			return dx * dx + dy * dy + dz * dz;
		}

		// Slab test: the distance along the ray to the box, 0 when the ray starts inside it.
		public bool IntersectRay(Ray ray, out float distance)
		{
			float near = 0f, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i], d = ray.direction[i], lo = min[i], hi = max[i];
				if (Math.Abs(d) < 1e-8f)
				{
					if (o < lo || o > hi) { distance = 0f; return false; }
					continue;
				}
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			distance = near;
			return near <= far;
		}

		public override string ToString() => "Center: " + center + ", Extents: " + extents;
	}
}
