/*
 * On entry halts the agent, plays its audio and first animation; afterwards Action does nothing
 * and Reason returns true.
 */
using UnityEngine;
using System;


namespace AIBehavior {
    public class StunState : BaseState {
        public bool rotatesTowardTarget;
        public StunState() {
        }

        protected override void Init(AIBehaviors fsm) {
            // Moving to its own position with zero speed and rotation keeps the agent in place.
            fsm.MoveAgent(fsm.transform, 0f, 0);
            fsm.PlayAudio();

            //play animation
            string animationStateName = animationStates[0].name;
            var animationState = fsm.animationStates.GetStateWithName(animationStateName);
            fsm.PlayAnimation(animationState);

        }

        protected override void StateEnded(AIBehaviors fsm) {
        }

        protected override bool Reason(AIBehaviors fsm) {
            return true;
        }

        protected override void Action(AIBehaviors fsm) {
        }

    }
}
