/*
 * Fires only on the frame the chosen key (E by default) is released, via Unity's Input.GetKeyUp.
 */
using UnityEngine;


namespace AIBehavior {
    public class KeyUpTrigger : BaseTrigger {
        public KeyCode keycode = KeyCode.E;

        public KeyUpTrigger() {

        }

        protected override void Init() {
        }

        protected override bool Evaluate(AIBehaviors fsm) {

            return Input.GetKeyUp(keycode);
        }
    }
}
