// Stand-in for AI Behaviors Made Easy's AIBehaviors component (not available here): the state machine. Each frame the current
// state's triggers are evaluated in order and the first that fires changes to its transition state; if none fires, the
// state's Reason and then Action run.
using System;
using UnityEngine;

namespace AIBehavior
{
	public class AIBehaviors : MonoBehaviour
	{
		public bool isActive = true;
		public BaseState initialState;
		public BaseState[] states = new BaseState[0];
		public float health = 100f;
		public TaggedObjectFinder objectFinder = new TaggedObjectFinder();
		public AIAnimationStates animationStates = new AIAnimationStates();
		public Component animationCallbackComponent;
		public string animationCallbackMethodName = "OnAnimationState";
		public Transform eyePosition;
		public float sightFOV = 180f;
		public float sightDistance = 10f;
		public LayerMask raycastLayers = -1;
		// The movement component hooks externalMove to go where MoveAgent sends the agent.
		public delegate void ExternalMoveDelegate(Vector3 targetPoint, float targetSpeed, float rotationSpeed);
		public ExternalMoveDelegate externalMove;
		[SerializeField] BaseState m_CurrentState;

		public BaseState currentState { get { return m_CurrentState; } }

		// Without a states list, the BaseState components under this object are the states.
		BaseState[] AllStates { get { return states != null && states.Length > 0 ? states : GetComponentsInChildren<BaseState>(true); } }

		// A current state restored from a save is initialised again, as a new one is.
		void Start()
		{
			if (m_CurrentState != null) { m_CurrentState.InitState(this); return; }
			BaseState[] all = AllStates;
			BaseState first = initialState != null ? initialState : all.Length > 0 ? all[0] : null;
			if (first != null) ChangeActiveState(first);
		}

		void Update()
		{
			if (!isActive || m_CurrentState == null) return;
			BaseState state = m_CurrentState;
			foreach (BaseTrigger trigger in state.triggers)
			{
				if (trigger == null || !trigger.HandleEvaluate(this)) continue;
				if (trigger.transitionState != null) ChangeActiveState(trigger.transitionState);
				return;
			}
			state.HandleReason(this);
		}

		public void ChangeActiveState(BaseState newState)
		{
			if (newState == null) return;
			if (m_CurrentState != null) m_CurrentState.EndState(this);
			m_CurrentState = newState;
			newState.InitState(this);
		}

		public BaseState GetStateByName(string stateName) { return Array.Find(AllStates, s => s != null && s.name == stateName); }

		public void ChangeActiveStateByName(string stateName)
		{
			BaseState state = GetStateByName(stateName);
			if (state == null) Debug.LogWarning("AIBehaviors " + gameObject.name + ": no state named '" + stateName + "'");
			else ChangeActiveState(state);
		}

		public float GetHealthValue() { return health; }

		public void MoveAgent(Transform target, float targetSpeed, float rotationSpeed) { MoveAgent(target.position, targetSpeed, rotationSpeed); }
		public void MoveAgent(Vector3 targetPoint, float targetSpeed, float rotationSpeed)
		{
			if (externalMove != null) externalMove(targetPoint, targetSpeed, rotationSpeed);
		}

		public void PlayAudio()
		{
			AudioSource source = GetComponent<AudioSource>();
			if (source == null || m_CurrentState == null || m_CurrentState.audioClip == null) return;
			source.clip = m_CurrentState.audioClip;
			source.volume = m_CurrentState.audioVolume;
			source.loop = m_CurrentState.loopAudio;
			source.Play();
		}

		// Hands the animation state to the callback method (by default OnAnimationState on this object's components).
		public void PlayAnimation(AIAnimationState animState)
		{
			if (animState == null) return;
			Component receiver = animationCallbackComponent != null ? animationCallbackComponent : this;
			receiver.SendMessage(animationCallbackMethodName, animState, SendMessageOptions.DontRequireReceiver);
		}

		// The closest active player within sightDistance and the field of view whose line from the eye is not blocked by a
		// collider; with falloff a farther player is seen less often (by chance, falling to none at sightDistance).
		public Transform GetClosestPlayerWithinSight(Transform[] players, bool includeSightFalloff)
		{
			Transform eye = eyePosition != null ? eyePosition : transform;
			Transform closest = null;
			float best = float.MaxValue;
			foreach (Transform player in players)
			{
				if (player == null || !player.gameObject.activeInHierarchy) continue;
				Vector3 dir = player.position - eye.position;
				float dist = dir.magnitude;
				if (dist > sightDistance || dist >= best) continue;
				if (dist > 0f && Vector3.Angle(eye.forward, dir) > sightFOV * 0.5f) continue;
				if (includeSightFalloff && UnityEngine.Random.value > 1f - dist / sightDistance) continue;
				if (dist > 0f && !LineIsClear(player, eye.position, dir, dist)) continue;
				closest = player;
				best = dist;
			}
			return closest;
		}

		bool LineIsClear(Transform player, Vector3 from, Vector3 dir, float dist)
		{
			// The agent's own colliders do not block its sight.
			Collider[] own = Array.FindAll(GetComponentsInChildren<Collider>(), c => c.enabled);
			foreach (Collider c in own) c.enabled = false;
			bool hit = Physics.Raycast(from, dir, out RaycastHit info, dist, raycastLayers);
			foreach (Collider c in own) c.enabled = true;
			return !hit || info.transform.IsChildOf(player) || player.IsChildOf(info.transform);
		}
	}
}
