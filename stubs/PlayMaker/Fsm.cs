// Stand-in for PlayMaker's Fsm (PlayMaker is not available here): records each event sent to it and hands it to the
// graph the host plays in place of the scene's (none runs here); the active state is what the host sets.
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
		// Stand-in-only: the host's stand-in for the graph, called at once with each event, as PlayMaker runs a transition.
		[NonSerialized] public Action<string> graph;

		public void Event(string fsmEventName)
		{
			sentEvents.Add(fsmEventName);
			graph?.Invoke(fsmEventName);
		}
	}
}
