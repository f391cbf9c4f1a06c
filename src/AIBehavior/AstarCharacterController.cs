using UnityEngine;

namespace AIBehavior {
    /// <summary>
    /// Moves the unit for its state machine: each MoveAgent point becomes the target of
    /// AIPathSimple, walked at the state's speed times attackMovementBoost, turning toward the way
    /// it goes at the state's rotation speed.
    /// </summary>
    [RequireComponent(typeof(AIBehaviors), typeof(AIPathSimple))]
    public class AstarCharacterController : MonoBehaviour {
        // Set every frame by Unit_AnimationHandler, so an attack clip can speed up or stop the walk.
        public float attackMovementBoost = 1f;

        AIBehaviors fsm;
        AIPathSimple aiPathSimple;
        Transform moveTarget;
        float targetSpeed;
        float rotationSpeed;

        void Awake() {
            fsm = GetComponent<AIBehaviors>();
            aiPathSimple = GetComponent<AIPathSimple>();
        }

        void OnEnable() {
            fsm.externalMove += OnMoveAgent;
        }

        void OnDisable() {
            fsm.externalMove -= OnMoveAgent;
        }

        void OnDestroy() {
            if (moveTarget != null)
                Destroy(moveTarget.gameObject);
        }

        void OnMoveAgent(Vector3 targetPoint, float speed, float rotSpeed) {
            // The path follows a transform, so one target object per unit carries the point.
            if (moveTarget == null)
                moveTarget = new GameObject(name + "_MoveTarget").transform;

            moveTarget.position = targetPoint;
            aiPathSimple.target = moveTarget;
            targetSpeed = speed;
            rotationSpeed = rotSpeed;
        }

        void Update() {
            aiPathSimple.speed = targetSpeed * attackMovementBoost;

            Vector3 direction = new Vector3(aiPathSimple.currentDirection.x, 0, aiPathSimple.currentDirection.z);
            if (!aiPathSimple.enabled || direction.sqrMagnitude < 0.0001f)
                return;

            Vector3 forward = new Vector3(transform.forward.x, 0, transform.forward.z);
            float angle = Mathf.Min(Vector3.Angle(forward, direction), rotationSpeed * Time.deltaTime);
            if (Vector3.Cross(forward, direction).y < 0)
                angle = -angle;
            transform.rotation = Quaternion.AngleAxis(angle, Vector3.up) * transform.rotation;
        }
    }
}
