using UnityEngine;

/// <summary>
/// Trigger volume in front of a unit: isTriggered while a collider on detectLayers is inside it.
/// An open or destroyed door does not count, since the unit can walk through it.
/// </summary>
public class Unit_DetectObject : MonoBehaviour
{
	public LayerMask detectLayers = -1;

	public bool isTriggered;

	// Cleared before each physics step; the trigger messages of that step set it again.
	void FixedUpdate()
	{
		isTriggered = false;
	}

	void OnTriggerEnter(Collider other)
	{
		OnTriggerStay(other);
	}

	void OnTriggerStay(Collider other)
	{
		if ((detectLayers.value & (1 << other.gameObject.layer)) == 0)
			return;

		Door door = other.GetComponent<Door>();
		if (door != null && (door.isOpen || door.isDestroyed))
			return;

		isTriggered = true;
	}
}
