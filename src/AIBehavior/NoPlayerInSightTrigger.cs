/*
 * Fires when GetClosestPlayerWithinSight finds no player, passing false as the second argument
 * where the sight triggers pass true.
 */
using UnityEngine;


namespace AIBehavior {
    public class NoPlayerInSightTrigger : BaseTrigger {
        public NoPlayerInSightTrigger() {

        }

        protected override void Init() {

        }

        protected override bool Evaluate(AIBehaviors fsm) {
            return (fsm.GetClosestPlayerWithinSight(objectFinder.GetTransforms(), false) == null);
        }

    }
}
