/*
 * Fires when GetClosestPlayerWithinSight, given the objectFinder's transforms and true as its
 * second argument, returns a player.
 */
using UnityEngine;


namespace AIBehavior {
    public class LineOfSightTrigger : BaseTrigger {
        public LineOfSightTrigger() {
        }

        protected override void Init() {
        }

        protected override bool Evaluate(AIBehaviors fsm) {
            return (fsm.GetClosestPlayerWithinSight(objectFinder.GetTransforms(), true) != null);
        }


    }
}
