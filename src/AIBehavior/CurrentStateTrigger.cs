/*
 * Fires when the behaviour's current state is the configured checkState, or, with IsNot selected,
 * when it is any other state.
 */
using UnityEngine;


namespace AIBehavior {
    public class CurrentStateTrigger : BaseTrigger {
        public BaseState checkState;
        public IsAndIsNot isOrNot;

        public CurrentStateTrigger() {

        }

        protected override void Init() {
        }

        protected override bool Evaluate(AIBehaviors fsm) {
            bool result = fsm.currentState == checkState;

            // IsNot just negates the equality check.
            if (isOrNot == IsAndIsNot.IsNot) {
                return (!result);
            }

            return result;
        }
    }
}
