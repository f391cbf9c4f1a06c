/*
 * Fires only when health strictly exceeds healthThreshold; at the default, health 50 does not.
 */
using UnityEngine;

namespace AIBehavior {
	public class HighHealthTrigger : HealthTrigger {
		public HighHealthTrigger () {

		}

		public override bool IsThresholdCrossed(AIBehaviors fsm) {
			return fsm.GetHealthValue() > healthThreshold;
		}
	}
}
