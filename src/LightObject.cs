using UnityEngine;

/// <summary>
/// The flashlight's light object: it stands where rotationSourceTranform is and its spotlight turns
/// after the way it faces, and the flashlight reads its range, intensity curve and whether it is
/// used up when empty.
/// </summary>
public class LightObject : MonoBehaviour {

	public Transform rotationSourceTranform;
	public PointLight2D spotLight0;
	public float range;
	public AnimationCurve flashLightModifier;
	public bool destoryOnOutOfEnergy;

	// Each frame the spotlight turns deltaTime * followRate of the angle still left.
	const float followRate = 10f;

	public void SetRotation_Immediate(float yAngle)
	{
		spotLight0.spotRotation = Mathf.Repeat(yAngle, 360f);
	}

	void LateUpdate()
	{
		if(rotationSourceTranform == null)
		{
			return;
		}
		transform.position = rotationSourceTranform.position;
		// The short way round: from 350 to 10 degrees turns +20, not -340.
		float delta = Mathf.Repeat(rotationSourceTranform.eulerAngles.y - spotLight0.spotRotation + 180f, 360f) - 180f;
		SetRotation_Immediate(spotLight0.spotRotation + delta * Mathf.Clamp01(Time.deltaTime * followRate));
	}
}
