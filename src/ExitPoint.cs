using UnityEngine;

/// <summary>
/// Where the player enters a level: matched by ID against GameManager.entryID; the one named
/// "StartPoint" is used once, for a new game.
/// </summary>
public class ExitPoint : MonoBehaviour {

	public int ID;
	public Vector3 lastPlayerPosition;
	public Transform spawnPosition;
	public bool startPointUsed;
}
