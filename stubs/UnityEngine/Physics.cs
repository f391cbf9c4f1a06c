// Stand-in for Unity's physics (Unity is not available here): colliders as world bounds, raycasts,
// linecasts and overlap tests against them, and trigger and collision messages in a physics step.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public PhysicMaterial material = new PhysicMaterial();
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
		internal bool Active { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
		protected Vector3 Scaled(Vector3 size) { Vector3 s = transform.lossyScale; return new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		/// <summary>
		/// These bounds ignore rotation: the box is scaled but stays axis-aligned, while Unity's
		/// bounds enclose the rotated box.
		/// </summary>
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Scaled(size)); } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public override Bounds bounds
		{
			get
			{
				Vector3 s = Scaled(Vector3.one);
				float r = radius * Math.Max(s.x, Math.Max(s.y, s.z));
				return new Bounds(transform.TransformPoint(center), new Vector3(r, r, r) * 2f);
			}
		}
	}

	public class MeshCollider : Collider
	{
		public bool convex;
		public Mesh sharedMesh;
		/// <summary>
		/// These bounds are centred on the transform position and unrotated, ignoring the mesh
		/// bounds' own centre, unlike Unity, which encloses the transformed mesh.
		/// </summary>
		public override Bounds bounds { get { return new Bounds(transform.position, Scaled(sharedMesh != null ? sharedMesh.bounds.size : Vector3.one)); } }
	}

	public class PhysicMaterial : Object { }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public bool useGravity = true;
		public float drag;
		/// <summary>
		/// Impulse is scaled by fixedDeltaTime and no mass is used, unlike Unity, where Impulse
		/// adds the force divided by mass at once.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { velocity += mode == ForceMode.VelocityChange ? force : force * Time.fixedDeltaTime; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~4;
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static IEnumerable<Collider> All(int mask)
		{
			return Engine.SceneObjects().Where(g => g.activeInHierarchy && (mask & (1 << g.layer)) != 0)
				.SelectMany(g => g.GetComponents<Collider>()).Where(c => c.Active);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(origin, direction, out RaycastHit hit, maxDistance, layerMask);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = default(RaycastHit);
			Vector3 dir = direction.normalized;
			float best = maxDistance;
			bool found = false;
			foreach (Collider c in All(layerMask))
			{
				if (c.bounds.Contains(origin)) continue;
				// Hits are tested against the axis-aligned bounds, not the collider's shape as in
				// Unity, so a sphere can be struck at a corner of its box.
				if (c.bounds.IntersectRay(new Ray(origin, dir), out float d) && d <= best)
				{
					best = d;
					found = true;
					hitInfo = new RaycastHit { collider = c, distance = d, point = origin + dir * d };
				}
			}
			return found;
		}
		public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(start, end - start, (end - start).magnitude, layerMask);
		}
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1)
		{
			return All(layerMask).Where(c => c.bounds.SqrDistance(position) <= radius * radius).ToArray();
		}

		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		// One physics step: trigger and collision messages for the colliders whose bounds meet.
		internal static void Simulate()
		{
			foreach (Rigidbody body in Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody>()))
			{
				if (body.isKinematic) continue;
				// Bodies move with Time.deltaTime and drag is ignored, unlike Unity, which steps
				// at fixedDeltaTime and applies drag.
				if (body.useGravity) body.velocity += gravity * Time.deltaTime;
				body.transform.position += body.velocity * Time.deltaTime;
			}
			Collider[] all = All(-1).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
				{
					Collider a = all[i], b = all[j];
					if (a.gameObject == b.gameObject || (a.attachedRigidbody == null && b.attachedRigidbody == null)) continue;
					if (a.bounds.Intersects(b.bounds)) now.Add((a, b));
				}
			foreach (var pair in now)
				Message(pair, touching.Contains(pair) ? "Stay" : "Enter");
			foreach (var pair in touching.Where(p => !now.Contains(p)).ToList())
				if (Object.IsAlive(pair.Item1) && Object.IsAlive(pair.Item2)) Message(pair, "Exit");
			touching.Clear();
			touching.UnionWith(now);
		}

		static void Message((Collider a, Collider b) pair, string phase)
		{
			bool trigger = pair.a.isTrigger || pair.b.isTrigger;
			if (trigger)
			{
				pair.a.gameObject.SendMessage("OnTrigger" + phase, pair.b, SendMessageOptions.DontRequireReceiver);
				pair.b.gameObject.SendMessage("OnTrigger" + phase, pair.a, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				pair.a.gameObject.SendMessage("OnCollision" + phase, new Collision { collider = pair.b }, SendMessageOptions.DontRequireReceiver);
				pair.b.gameObject.SendMessage("OnCollision" + phase, new Collision { collider = pair.a }, SendMessageOptions.DontRequireReceiver);
			}
		}

		internal static void Reset() { touching.Clear(); }
	}
}
