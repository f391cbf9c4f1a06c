// Stand-in for the A* Pathfinding Project's AIPath (A* is not available here): moves its transform toward its target at its
// speed each frame while enabled, staying on the loaded graph.
using UnityEngine;

public class AIPath : MonoBehaviour
{
	public Transform target;
	public float speed = 3f;
	public float endReachedDistance = 0.2f;
	public bool canSearch = true;
	public bool canMove = true;
	[SerializeField] Vector3 destination;
	[SerializeField] bool hasDestination;
	[SerializeField] bool targetReached;

	public bool TargetReached { get { return targetReached; } }

	public virtual void OnTargetReached() { }

	protected virtual void Update()
	{
		// Searching takes the target's current position; without it the last searched destination stays.
		if (canSearch && target != null) { destination = target.position; hasDestination = true; }
		if (!canMove || !hasDestination) return;
		Vector3 pos = transform.position;
		Vector3 next = Vector3.MoveTowards(pos, new Vector3(destination.x, pos.y, destination.z), speed * Time.deltaTime);
		if (AstarPath.active != null) next = AstarPath.active.GetNearest(next).clampedPosition;
		transform.position = next;
		bool reached = new Vector2(destination.x - next.x, destination.z - next.z).magnitude <= endReachedDistance;
		if (reached && !targetReached) { targetReached = true; OnTargetReached(); }
		else if (!reached) targetReached = false;
	}
}
