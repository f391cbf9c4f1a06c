using UnityEngine;

/// <summary>
/// Tip point of an object the player can interact with: places the cursor icon over the object and
/// is active for a while after a scan or the player facing it turns it on.
/// </summary>
public class ObjectTip : MonoBehaviour
{
	public enum ObjectType
	{
		None,
		Container
	}

	public ObjectType objectType;

	public bool isActive;

	// Seconds the tip stays active.
	public float coolTimeTick;

	/// <summary>
	/// This tip's position on screen, in UI camera world space.
	/// </summary>
	public Vector3 CalculateUIPosition()
	{
		Vector3 viewport = StageManager.GM.Main_Camera.WorldToViewportPoint(transform.position);
		return StageManager.GM.UI_Camera.ViewportToWorldPoint(viewport);
	}

	/// <summary>
	/// The player faces the object: highlight it as a scan does, without the view check.
	/// </summary>
	public void ForceHighLight()
	{
		isActive = true;
		coolTimeTick = 2f;
	}

	/// <summary>
	/// True when the tip is active in the scene and in front of the main camera inside its view.
	/// </summary>
	public bool ViewCheck(ObjectTip tip)
	{
		if(!tip.gameObject.activeInHierarchy)
			return false;

		Vector3 viewport = StageManager.GM.Main_Camera.WorldToViewportPoint(tip.transform.position);
		return viewport.z > 0f && viewport.x >= 0f && viewport.x <= 1f && viewport.y >= 0f && viewport.y <= 1f;
	}

	private void Update()
	{
		if(isActive)
		{
			coolTimeTick -= Time.deltaTime;
			if(coolTimeTick <= 0f)
			{
				coolTimeTick = 0f;
				isActive = false;
			}
		}
	}
}
