/*
 * Minimal BaseState subclass: all hooks are empty and Reason returns true, the same four overrides
 * the other states here implement.
 */
using UnityEngine;

public class StateSkeleton : AIBehavior.BaseState {
    public StateSkeleton() {

    }

    protected override void Init(AIBehavior.AIBehaviors fsm) {
    }

    protected override void StateEnded(AIBehavior.AIBehaviors fsm) {
    }

    protected override bool Reason(AIBehavior.AIBehaviors fsm) {
        return true;
    }

    protected override void Action(AIBehavior.AIBehaviors fsm) {
    }
}
