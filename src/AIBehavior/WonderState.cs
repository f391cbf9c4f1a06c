/*
 * Each Action may pick a random nearby point snapped to the A* graph, then moves the agent toward
 * its current point; a coroutine started on entry switches to Idle once movement stops.
 */
using UnityEngine;
using System.Collections;
using System;


namespace AIBehavior {
    public class WonderState : BaseState {
        /// <summary>
        /// Per-Action chance of choosing a new point; at 0.04 about one call in 25 re-rolls.
        /// </summary>
        public float wonderTimeRate = 0.04f;
        public bool horizontalMove = true;
        public Transform targetToFollow;
        public bool verticalMove;
        AIPathSimple aiPathSimple;
        Vector3 idle_position;

        public WonderState() {

        }

        protected override void Init(AIBehaviors fsm) {
            fsm.PlayAudio();
            aiPathSimple = fsm.GetComponent<AIPathSimple>();
            idle_position = fsm.transform.position;
            StartCoroutine(CheckForVelocity(fsm));
            unitAIBase.SetSeekerTag(seekerType);
        }

        protected override void StateEnded(AIBehaviors fsm) {
            // Stops CheckForVelocity so it cannot switch to Idle after this state has ended.
            StopAllCoroutines();
        }

        protected override bool Reason(AIBehaviors fsm) {

            return true;
        }

        protected override void Action(AIBehaviors fsm) {
            float speed = movementSpeed;


            //if it is time for the agent to decide in what direction to move **now** , then give it new position.
            float randomValue = UnityEngine.Random.Range(0f, 1f);
            if (randomValue < wonderTimeRate)
            {

                // Random XZ direction (vector y maps to world Z) at 1.7–2 units; e.g. (0.6, 0.8)
                // at 2 gives offset (1.2, 0, 1.6).
                Vector2 randomVector = new Vector2(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1)).normalized;
                float randomDistance = UnityEngine.Random.Range(1.7f, 2);
                idle_position = new Vector3(transform.position.x + randomVector.x * randomDistance, transform.position.y, transform.position.z + randomVector.y * randomDistance);
                idle_position = AstarPath.active.GetNearest(idle_position).clampedPosition;

            }


            fsm.MoveAgent(idle_position, speed, rotationSpeed);

        }

        /// <summary>
        /// After one second, waits until path direction magnitude falls to 0.05 or below, then
        /// switches to the state named Idle.
        /// </summary>
        IEnumerator CheckForVelocity(AIBehaviors fsm) {
            yield return new WaitForSeconds(1);
            while (aiPathSimple.currentDirection.magnitude > 0.05f) {
                yield return new WaitForEndOfFrame();
            }

            fsm.ChangeActiveStateByName("Idle");
            yield break;
        }
    }
}
