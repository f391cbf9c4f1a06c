// Stand-in for AI Behaviors Made Easy's BaseTrigger and TimerTrigger (not available here): a trigger component that, when it
// evaluates true, moves the state machine to its transition state.
using UnityEngine;

namespace AIBehavior
{
	public abstract class BaseTrigger : MonoBehaviour
	{
		public BaseState transitionState;
		protected TaggedObjectFinder objectFinder;

		public void HandleInit(AIBehaviors fsm)
		{
			objectFinder = fsm.objectFinder;
			Init();
		}

		public bool HandleEvaluate(AIBehaviors fsm) { return Evaluate(fsm); }

		protected abstract void Init();
		protected abstract bool Evaluate(AIBehaviors fsm);
	}

	// Fires once duration seconds (game time) have passed since its state began.
	public class TimerTrigger : BaseTrigger
	{
		public float duration = 1f;
		[SerializeField] float startTime;

		protected override void Init() { startTime = Time.time; }
		protected override bool Evaluate(AIBehaviors fsm) { return Time.time - startTime >= duration; }
	}
}
