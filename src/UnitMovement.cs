/*
 * Base movement and animation for a unit. SetupVariables finds the GameManager and the pathing,
 * target tracker and fire controller components. OnPostSort aims the idle look target at the first
 * sorted target. HandleAnimationLower picks a lower-body walk clip and hip yaw from the angle
 * between the sprite's facing and the move direction.
 */
using UnityEngine;
using PathologicalGames;

[System.Serializable]
[DoNotSerializePublic]
public class UnitMovement : MonoBehaviour {
	
	public Unit_Status unit_Status;
	
	
	public string unitName;
	public Transform idlePlayerLookAtTarget;
	public Transform lowerBodyLookAtTarget;
	public Transform gunLookAtTarget;
	public Transform followObject;
	public AnimationCurve walkingSpeed;
	
	[HideInInspector]
	public bool isControllable;
	[HideInInspector]
	public AIPath aiPath;
	
	public TargetTracker TC;
	public FireController FC;
	
	public SmoothLookAtConstraint spriteSmoothLookAt;
	
	public Animation LowerBodyAnimation;
	public Animation UpperBodyAnimation;
	
	public GameManager GM;
	public StageManager SM;
	
	public bool isDeserialized = false;
	
	[HideInInspector]
	public float idleTime;
	[HideInInspector]
	public int currentGunNum = 0;
	
	public virtual void SetupVariables()
	{					
		// Finds the scene object named exactly GameManager; if none exists, GetComponent throws
		// NullReferenceException.
		GM = GameObject.Find("GameManager").GetComponent<GameManager>();
		SM = GM.SM;
		
		aiPath = GetComponent<AIPath>();
		TC = GetComponentInChildren<TargetTracker>();
		FC = GetComponentInChildren<FireController>();
	}
			
	public virtual void OnHit(DamageBase damageBase)
	{
		
	}
	
	
	
	
	
	public virtual void OnPostSort(TargetList targets)
	{		
		//Idle Target
		if(targets.Count > 0)
		{
			// Looks one unit above the first target and follows it; with no targets the look point
			// goes to one unit ahead and up, locally, and nothing is followed.
			idlePlayerLookAtTarget.position = targets[0].transform.position + Vector3.up;
			followObject = targets[0].transform; 
		}
		else
		{
			idlePlayerLookAtTarget.localPosition = Vector3.forward + Vector3.up;
			followObject = null;
		}
	}
	
	public virtual void OnFire(TargetList targets)
	{
		
	}
	
	
	public virtual void HandleAnimationLower(Vector3 moveDirection, float speed)
	{
		if(moveDirection != Vector3.zero)
		{
			moveDirection = moveDirection.normalized;
			
			// Signed degrees from the sprite's forward to the movement, in -180..180.
			float angleDif = AngleSigned( spriteSmoothLookAt.transform.forward ,moveDirection, Vector3.up);
			
			//Walk Back
			if(angleDif >= -45 && angleDif <= 45)
			{
				LowerBodyAnimation.CrossFade ("Lower_Walk_Backward_Normal");
				LowerBodyAnimation["Lower_Walk_Backward_Normal"].speed = speed;
				
				lowerBodyLookAtTarget.localRotation = Quaternion.Euler(new Vector3(0,
							Mathf.Clamp(angleDif, -30, +30), 0));
			}
			//Walk Left
			else if(angleDif > 45 && angleDif < 135)
			{
				LowerBodyAnimation.CrossFade ("Lower_Walk_Left_Normal");
				LowerBodyAnimation["Lower_Walk_Left_Normal"].speed = speed;
				
				// Yaw is the angle clamped to 60-120, minus 90: angleDif 100 gives 10 degrees, and
				// 130 gives 30.
				lowerBodyLookAtTarget.localRotation = Quaternion.Euler(new Vector3(0,
					Mathf.Clamp(angleDif, 60, 120) - 90, 0));
			}
			//Walk Right
			else if(angleDif > -135 && angleDif < -45)
			{
				LowerBodyAnimation.CrossFade ("Lower_Walk_Right_Normal");
				LowerBodyAnimation["Lower_Walk_Right_Normal"].speed = speed;
				
				// Mirrors the branch above: -100 gives -10.
				lowerBodyLookAtTarget.localRotation = Quaternion.Euler(new Vector3(0,
					Mathf.Clamp(angleDif, -120, -60) + 90, 0));
			}
			//Walk Forwad
			else
			{
				if(angleDif > 0)
				{
					// Angles past 135 map to -30..0: 170 gives -(30 - 20) = -10, and -170 below
					// gives 30 - 20 = 10, so the yaw is 0 at ±180.
					lowerBodyLookAtTarget.localRotation = Quaternion.Euler(new Vector3(0,
						-(30 - (Mathf.Clamp(angleDif, 150, 180) - 150)), 0));
				}
				else
				{
					lowerBodyLookAtTarget.localRotation = Quaternion.Euler(new Vector3(0,
						30 + (Mathf.Clamp(angleDif, -180, -150) + 150), 0));
				}
					
				LowerBodyAnimation.CrossFade ("Lower_Walk_Forward_Normal");
				LowerBodyAnimation["Lower_Walk_Forward_Normal"].speed = speed;
			}
		}
		else
		{
			LowerBodyAnimation.CrossFade ("Lower_Idle_Normal");
			LowerBodyAnimation["Lower_Idle_Normal"].speed = 1;
			
			lowerBodyLookAtTarget.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
		}
	}
	
	
	public virtual void HandleAnimationUpper(Vector3 moveDirection, float speed)
	{	
	}
	
	public virtual void CreateBaseName()
	{
	}
	
	public virtual void HandleDeath()
	{
		unit_Status.isAlive = false;
		// Only marks the status dead and stops pathing.
		aiPath.enabled = false;
	}
	
	public virtual void AnimEvent_HandleAttack()
	{
	}
	
	public virtual void AnimEvent_HandleAttackComplete()
	{
	}
	
	public virtual void AnimEvent_HandleDeath()
	{
	}
	
	public virtual void AnimEvent_HandleDeathComplete()
	{
	}
	
	/// <summary>
	/// Atan2 of the triple product and the dot product gives the angle from v1 to v2, signed by n:
	/// in Unity's axes, forward to right about up is +90.
	/// </summary>
	public static float AngleSigned(Vector3 v1, Vector3 v2, Vector3 n)
	{
    	return Mathf.Atan2(Vector3.Dot(n, Vector3.Cross(v1, v2)),
                    Vector3.Dot(v1, v2)) * Mathf.Rad2Deg;
	}
}
