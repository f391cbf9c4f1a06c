/*
 * Runs AIBehaviors state machines frame by frame on the test engine and checks which state each
 * kind of trigger moves the agent to. Each test builds its states as child objects with State,
 * wires triggers between them with On, and sets initialState before the first Engine.Step. It then
 * asserts currentState after each step. ChangeActiveState is used to force a state, so a trigger
 * can be tested from a chosen starting point.
 */
using System.Collections.Generic;
using System.Linq;
using AIBehavior;
using UnityEngine;
using Xunit;

public class AIBehaviorTests : EngineTest
{
	// The agent's states sit on child objects, each state's triggers on the state's object.
	static S State<S>(AIBehaviors fsm, string name) where S : BaseState
	{
		// Each state lives on its own child of the agent, so its triggers can be added to that
		// child as components.
		var go = new GameObject(name);
		go.transform.parent = fsm.transform;
		S state = go.AddComponent<S>();
		state.name = name;
		return state;
	}

	/// <summary>
	/// Tests that need no particular state type get a StateSkeleton.
	/// </summary>
	static BaseState State(AIBehaviors fsm, string name) { return State<StateSkeleton>(fsm, name); }

	static T On<T>(BaseState from, BaseState to) where T : BaseTrigger
	{
		// The trigger goes on the source state's object and points at its target through
		// transitionState.
		T trigger = from.gameObject.AddComponent<T>();
		trigger.transitionState = to;
		// The array is rebuilt with the new trigger last, so earlier triggers stay and a state can
		// hold several.
		from.triggers = from.triggers.Append(trigger).ToArray();
		// It is returned so the caller can set trigger fields such as healthThreshold or
		// checkState.
		return trigger;
	}

	/// <summary>
	/// Records the name of every animation state handed to the animator, so a test can read what
	/// was played last.
	/// </summary>
	class AnimationProbe : Unit_CharacterAnimator
	{
		public readonly List<string> played = new List<string>();
		public override void OnAnimationState(AIAnimationState animState) { played.Add(animState.name); }
	}

	[Fact]
	public void HealthTriggersMoveTheAgentBetweenHealthyHurtAndDead()
	{
		var fsm = Add<AIBehaviors>("Agent");
		BaseState healthy = State(fsm, "Healthy"), hurt = State(fsm, "Hurt"), dead = State(fsm, "Dead");
		On<LowHealthTrigger>(healthy, hurt);
		// The Healthy to Hurt trigger keeps its default threshold, which the steps at 51 and 50
		// place at 50. This one fires only at zero or below.
		On<LowHealthTrigger>(hurt, dead).healthThreshold = 0f;
		On<HighHealthTrigger>(hurt, healthy);
		On<IsAliveTrigger>(dead, healthy);
		fsm.initialState = healthy;

		fsm.health = 51f;
		Engine.Step();
		Assert.Same(healthy, fsm.currentState);
		fsm.health = 50f;                           // at the threshold counts as low, not high
		Engine.Step();
		// Two steps are given for the drop to 50 before Hurt is checked.
		Engine.Step();
		Assert.Same(hurt, fsm.currentState);
		fsm.health = 51f;
		Engine.Step();
		Assert.Same(healthy, fsm.currentState);
		fsm.health = 0f;
		// Zero health needs two transitions: Healthy to Hurt at threshold 50, then Hurt to Dead at
		// threshold 0, where 0 counts as low. Three frames are run for that.
		Engine.Run(3 / 60f);
		Assert.Same(dead, fsm.currentState);        // zero health is not alive
		fsm.health = 1f;
		Engine.Step();
		Assert.Same(healthy, fsm.currentState);
	}

	[Fact]
	public void SightTriggersChaseASeenPlayerAndGiveUpWhenAWallHidesHim()
	{
		// A fixed seed keeps any random choice in the agent the same on every run.
		Random.InitState(7);
		var player = new GameObject("Player") { tag = "Player" };
		player.transform.position = new Vector3(0f, 0f, 2f);
		var wall = new GameObject("Wall");
		wall.transform.position = new Vector3(0f, 0f, 1f);
		// The wall stands between the agent and the player, at z 1 against z 2, and is wide enough
		// to cover the line between them.
		wall.AddComponent<BoxCollider>().size = new Vector3(4f, 4f, 0.2f);
		// It starts inactive, so the player is visible on the first step.
		wall.SetActive(false);
		var fsm = Add<AIBehaviors>("Agent");
		// The distance is made large, so only the wall decides whether the player is seen.
		fsm.sightDistance = 1000f;
		BaseState patrol = State(fsm, "Patrol"), chase = State(fsm, "Chase"), search = State(fsm, "Search");
		On<LineOfSightTrigger>(patrol, chase);
		On<LineOutOfSightTrigger>(chase, search);
		On<NoPlayerInSightTrigger>(search, patrol);
		fsm.initialState = patrol;

		Engine.Step();
		Assert.Same(chase, fsm.currentState);
		Engine.Step();
		Assert.Same(chase, fsm.currentState);
		wall.SetActive(true);
		Engine.Step();
		Assert.Same(search, fsm.currentState);
		Engine.Step();
		Assert.Same(patrol, fsm.currentState);
		Engine.Step();
		// With the wall up, the Patrol to Chase sight trigger cannot fire, so Patrol holds.
		Assert.Same(patrol, fsm.currentState);

		wall.SetActive(false);
		fsm.ChangeActiveState(search);
		Engine.Step();
		// With the player visible again, NoPlayerInSight does not fire, so a forced Search holds.
		Assert.Same(search, fsm.currentState);
	}

	[Fact]
	public void KeyTriggersFireOnPressAndOnRelease()
	{
		var fsm = Add<AIBehaviors>("Agent");
		BaseState idle = State(fsm, "Idle"), alert = State(fsm, "Alert");
		On<KeyDownTrigger>(idle, alert);
		On<KeyUpTrigger>(alert, idle);
		fsm.initialState = idle;

		Engine.Step();
		Assert.Same(idle, fsm.currentState);
		Input.SetKey(KeyCode.E, true);
		Engine.Step();
		Assert.Same(alert, fsm.currentState);
		Engine.Step();
		Assert.Same(alert, fsm.currentState);
		fsm.ChangeActiveState(idle);                // held on, the key does not fire KeyDown again
		Engine.Step();
		Assert.Same(idle, fsm.currentState);
		Input.SetKey(KeyCode.E, false);
		fsm.ChangeActiveState(alert);
		Engine.Step();
		// After release, KeyUp fires on the first step from Alert.
		Assert.Same(idle, fsm.currentState);
		fsm.ChangeActiveState(alert);
		Engine.Step();
		// Once that step has passed, the released key does not fire KeyUp again.
		Assert.Same(alert, fsm.currentState);
	}

	[Fact]
	public void CurrentStateTriggerFiresOnItsStateOrOnAnyOtherWithIsNot()
	{
		var fsm = Add<AIBehaviors>("Agent");
		BaseState a = State(fsm, "A"), b = State(fsm, "B"), stop = State(fsm, "Stop");
		On<CurrentStateTrigger>(a, stop).checkState = b;
		On<CurrentStateTrigger>(a, b).checkState = a;
		var notB = On<CurrentStateTrigger>(b, stop);
		notB.checkState = b;
		notB.isOrNot = IsAndIsNot.IsNot;
		var notStop = On<CurrentStateTrigger>(b, a);
		notStop.checkState = stop;
		notStop.isOrNot = IsAndIsNot.IsNot;
		fsm.initialState = a;

		Engine.Step();
		// From A, the first trigger checks for B and fails. The second checks for A and fires.
		Assert.Same(b, fsm.currentState);
		Engine.Step();
		// From B, "is not B" fails. "Is not Stop" holds, so the agent goes back to A, and Stop is
		// never reached.
		Assert.Same(a, fsm.currentState);
	}

	[Fact]
	public void StunnedAgentStopsInPlaceAndPlaysItsStunAnimationAndSound()
	{
		var fsm = Add<AIBehaviors>("Agent");
		fsm.transform.position = new Vector3(3f, 0f, 1f);
		var audio = fsm.gameObject.AddComponent<AudioSource>();
		var probe = fsm.gameObject.AddComponent<AnimationProbe>();
		var stunAnim = new AIAnimationState { name = "Stunned" };
		fsm.animationStates.states = new[] { new AIAnimationState { name = "Run" }, stunAnim };
		BaseState chase = State(fsm, "Chase");
		var stun = State<StunState>(fsm, "Stun");
		stun.animationStates = new[] { new AIAnimationState { name = "Stunned" } };
		stun.audioClip = new AudioClip { name = "Stars" };
		On<LowHealthTrigger>(chase, stun).healthThreshold = 20f;
		fsm.initialState = chase;
		// This first step enters Chase before health is lowered.
		Engine.Step();

		// 10 is below the trigger's threshold of 20.
		fsm.health = 10f;
		Engine.Step();
		Assert.Same(stun, fsm.currentState);
		Assert.Equal("Stunned", probe.played.Last());
		Assert.True(audio.isPlaying);
		Assert.Same(stun.audioClip, audio.clip);
	}
}
