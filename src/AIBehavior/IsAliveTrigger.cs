/*
 * Fires while the behaviour's health is above zero, so zero or negative health reads as dead.
 */
using UnityEngine;

namespace AIBehavior {
    public class IsAliveTrigger : BaseTrigger {
        public IsAliveTrigger() {

        }

        protected override void Init() {
        }

        protected override bool Evaluate(AIBehaviors fsm) {
            return fsm.health > 0;
        }
    }
}
