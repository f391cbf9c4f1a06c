/*
 * Reports whether the door detector on the parent's UnitAIBase is triggered, or its negation when
 * inverse is set.
 */
using UnityEngine;


namespace AIBehavior {
    public class DetectDoorTrigger : BaseTrigger {
        private UnitAIBase unitAIBase;
        public bool inverse;
        public DetectDoorTrigger() {
        }

        protected override void Init() {
            // Cached once here; Evaluate reads unit_DetectDoor through this reference on every
            // check.
            unitAIBase = transform.parent.GetComponent<UnitAIBase>();
        }

        protected override bool Evaluate(AIBehaviors fsm) {

            if (inverse){
                return !unitAIBase.unit_DetectDoor.isTriggered;
            }

            return unitAIBase.unit_DetectDoor.isTriggered;
        }
    }
}
