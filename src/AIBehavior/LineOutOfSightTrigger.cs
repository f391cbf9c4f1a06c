/*
 * Exact negation of the line-of-sight check: fires when the same call, with true passed, finds no
 * player.
 */
using UnityEngine;

namespace AIBehavior {
    public class LineOutOfSightTrigger : BaseTrigger {
        public LineOutOfSightTrigger() {

        }

        protected override void Init() {

        }

        protected override bool Evaluate(AIBehaviors fsm) {
            return !(fsm.GetClosestPlayerWithinSight(objectFinder.GetTransforms(), true) != null);
        }

    }
}
