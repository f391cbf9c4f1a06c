// Stand-in for AI Behaviors Made Easy's BaseState (not available here), with the project's additions unitAIBase and seekerType:
// a state component the AIBehaviors state machine inits, reasons, acts and ends.
using System;
using UnityEngine;

namespace AIBehavior
{
	public abstract class BaseState : MonoBehaviour
	{
		public new string name = "";
		public BaseTrigger[] triggers = new BaseTrigger[0];
		public AIAnimationState[] animationStates = new AIAnimationState[0];
		public float movementSpeed = 1f;
		public float rotationSpeed = 90f;
		public AudioClip audioClip;
		public float audioVolume = 1f;
		public bool loopAudio;
		// The project's additions. Their types (UnitAIBase and UnitAIBase.SeekerTagType) are in the game's assembly, which
		// this one cannot reference, so they are kept untyped and bound at run time.
		[SerializeField] Component m_UnitAIBase;
		[SerializeField] int m_SeekerType;

		protected dynamic unitAIBase { get { return m_UnitAIBase; } }

		public dynamic seekerType
		{
			get
			{
				for (Type t = m_UnitAIBase != null ? m_UnitAIBase.GetType() : null; t != null; t = t.BaseType)
				{
					Type e = t.GetNestedType("SeekerTagType");
					if (e != null) return Enum.ToObject(e, m_SeekerType);
				}
				return m_SeekerType;
			}
			set { m_SeekerType = Convert.ToInt32(value); }
		}

		public void InitState(AIBehaviors fsm)
		{
			m_UnitAIBase = FindUnitAIBase(fsm);
			foreach (BaseTrigger trigger in triggers) if (trigger != null) trigger.HandleInit(fsm);
			if (animationStates.Length > 0)
			{
				AIAnimationState anim = animationStates[UnityEngine.Random.Range(0, animationStates.Length)];
				if (anim != null) fsm.PlayAnimation(fsm.animationStates.GetStateWithName(anim.name) ?? anim);
			}
			Init(fsm);
		}

		public void EndState(AIBehaviors fsm) { StateEnded(fsm); }

		public void HandleReason(AIBehaviors fsm)
		{
			if (Reason(fsm)) Action(fsm);
		}

		internal static Component FindUnitAIBase(AIBehaviors fsm)
		{
			foreach (Component c in fsm.GetComponents<Component>())
				for (Type t = c.GetType(); t != null; t = t.BaseType)
					if (t.Name == "UnitAIBase") return c;
			return null;
		}

		protected abstract void Init(AIBehaviors fsm);
		protected abstract void StateEnded(AIBehaviors fsm);
		protected abstract bool Reason(AIBehaviors fsm);
		protected abstract void Action(AIBehaviors fsm);
	}
}
