/*
 * Receives animation events and forwards them to the movement component: the melee hit, the end of
 * the attack, and footstep sounds.
 */
using UnityEngine;
using Velvelin;
using AIBehavior;
using PathologicalGames;
using DarkTonic.MasterAudio;
using Pathfinding;

public class Sylelix_AnimationHandler : MonoBehaviour {

	public Sylelix_Normal_Movement movement;

	public void Handle_Attack()
	{
		movement.HandleMeleeAttack();
	}
	public void Handle_AttackComplete()
	{
		movement.HandleMeleeAttackComplete();
	}
	public void Handle_FootStep()
	{
		movement.HandleWalkSound();
	}
}
