/*
 * Abstract base for health triggers: Evaluate hands off to the subclass's IsThresholdCrossed,
 * which compares health against healthThreshold (default 50).
 */
using UnityEngine;


namespace AIBehavior {
	public abstract class HealthTrigger : BaseTrigger {
        public float healthThreshold = 50f;
		protected HealthTrigger () {
		}

		protected override void Init() {
		}

	    protected override bool Evaluate(AIBehaviors fsm) {

		    return this.IsThresholdCrossed(fsm);
    	}

		public abstract bool IsThresholdCrossed(AIBehaviors fsm);
	}
}
