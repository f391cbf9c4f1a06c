using UnityEngine;

/// <summary>
/// The speech bubble over the player, on its own object. The scene's FSM shows its messages; code
/// only cuts a message short, when a door unlocks or the player leaves the level.
/// </summary>
public class SylelixChat : MonoBehaviour {

	public void StopChatMessage()
	{
		StopAllCoroutines();
		gameObject.SetActive(false);
	}
}
