// Stand-in for Unity's navigation components (Unity is not available here): they keep what is
// set on them; an agent's Warp moves its object.
namespace UnityEngine
{
	public class NavMeshAgent : Behaviour
	{
		public bool Warp(Vector3 newPosition)
		{
			transform.position = newPosition;
			return true;
		}
	}

	public class OffMeshLink : Component
	{
		public bool activated = true;
	}

	public class NavMeshObstacle : Behaviour { }
}
