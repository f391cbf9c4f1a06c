/*
 * Relays animation event calls to the assigned UnitAIBase's attack hooks, and each frame copies
 * attackAnimationMovement into that unit's character controller as its attack movement boost.
 */
using UnityEngine;

public class Unit_AnimationHandler : MonoBehaviour {
	
	public UnitAIBase unitAIBase;
	
	public float attackAnimationMovement = 1;
	
	
	
	public void Handle_Attack_Begin()
	{
		unitAIBase.OnAnimation_AttackBegin();
	}
	
	public void Handle_Attack()
	{
		unitAIBase.OnAnimation_Attack();
	}
	
	public void Handle_Death()
	{
		Debug.Log("Animation event called from animation");
	}
	
	public void Handle_DeathComplete()
	{
	}
	
	void Update () {
	  
		unitAIBase.astarCharacterController.attackMovementBoost = attackAnimationMovement;
	}
}
