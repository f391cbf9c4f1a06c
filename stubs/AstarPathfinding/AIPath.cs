// Stand-in for the A* Pathfinding Project's AIPath (A* is not available here): moves its transform toward its target at its
// speed each frame while enabled, staying on the loaded graph.
using UnityEngine;

public class AIPath : MonoBehaviour
{
	public Transform target;
	public float speed = 3f;

	protected virtual void Update()
	{
		if (target == null) return;
		Vector3 pos = transform.position;
		Vector3 next = Vector3.MoveTowards(pos, new Vector3(target.position.x, pos.y, target.position.z), speed * Time.deltaTime);
		if (AstarPath.active != null) next = AstarPath.active.GetNearest(next).clampedPosition;
		transform.position = next;
	}
}
