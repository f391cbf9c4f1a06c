/*
 * Fires when health is at or below healthThreshold, the exact complement of HighHealthTrigger's
 * check.
 */
using UnityEngine;

namespace AIBehavior {
    public class LowHealthTrigger : HealthTrigger {
        public LowHealthTrigger() {

        }

        public override bool IsThresholdCrossed(AIBehaviors fsm) {
            return fsm.GetHealthValue() <= healthThreshold;
        }
    }
}
