using UnityEngine;

/// <summary>
/// A* path follower of the enemies. currentDirection is the velocity it moved with in the last
/// frame (zero once it stands still), read by the wander state to tell when the walk is over.
/// </summary>
public class AIPathSimple : AIPath
{
	public Vector3 currentDirection;

	protected override void Update()
	{
		Vector3 lastPosition = transform.position;

		base.Update();

		if (Time.deltaTime > 0)
			currentDirection = (transform.position - lastPosition) / Time.deltaTime;
	}
}
