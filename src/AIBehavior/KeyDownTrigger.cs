/*
 * Fires only on the frame the chosen key (E by default) goes down, via Unity's Input.GetKeyDown.
 */
using UnityEngine;

namespace AIBehavior {
    public class KeyDownTrigger : BaseTrigger {
        public KeyCode keycode = KeyCode.E;

        public KeyDownTrigger() {

        }

        protected override void Init() {
        }

        protected override bool Evaluate(AIBehaviors fsm) {
            return Input.GetKeyDown(keycode);
        }
    }
}
