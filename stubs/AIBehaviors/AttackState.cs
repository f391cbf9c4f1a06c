// Stand-in for AI Behaviors Made Easy's AttackState and a trigger on the attack range (not available here): in the state
// the unit stands, faces the closest player in its sight and plays its attack clip once each interval, the clip's events
// landing the attack; the trigger fires when a player is within the unit's weapon range (or, with beyondRange, when none is).
using System;
using UnityEngine;

namespace AIBehavior
{
	public class AttackState : BaseState
	{
		public Animation attackAnimation;
		public string attackAnimationName = "";
		public float attackInterval = 2f;
		float nextAttackTime;

		protected override void Init(AIBehaviors fsm) { fsm.MoveAgent(fsm.transform, 0f, 0f); }
		protected override void StateEnded(AIBehaviors fsm) { }
		protected override bool Reason(AIBehaviors fsm) { return true; }

		protected override void Action(AIBehaviors fsm)
		{
			Transform target = fsm.GetClosestPlayerWithinSight(fsm.objectFinder.GetTransforms(), false);
			if (target == null) return;
			Vector3 to = target.position - fsm.transform.position;
			fsm.transform.rotation = Quaternion.LookRotation(new Vector3(to.x, 0f, to.z));
			if (Time.time < nextAttackTime) return;
			nextAttackTime = Time.time + attackInterval;
			attackAnimation.Play(attackAnimationName);
		}
	}

	public class AttackRangeTrigger : BaseTrigger
	{
		public bool beyondRange;

		protected override void Init() { }

		protected override bool Evaluate(AIBehaviors fsm)
		{
			float range = ((dynamic)BaseState.FindUnitAIBase(fsm)).weapon.range;
			bool within = Array.Exists(objectFinder.GetTransforms(),
				t => t.gameObject.activeInHierarchy && Vector3.Distance(t.position, fsm.transform.position) <= range);
			return within != beyondRange;
		}
	}
}
