// Stand-in for PlayMaker's Fsm (PlayMaker is not available here): records each event sent to it; the active state is what the host sets, as no graph runs.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	[Serializable]
	public class Fsm
	{
		[SerializeField] FsmVariables variables = new FsmVariables();
		// Stand-in-only: the events sent, in order, read by the host.
		[NonSerialized] public List<string> sentEvents = new List<string>();

		public FsmVariables Variables { get { return variables; } }
		// Stand-in-only setter: the host moves the FSM to the state its graph would reach.
		public string ActiveStateName { get; set; } = "";

		public void Event(string fsmEventName) { sentEvents.Add(fsmEventName); }
	}
}
