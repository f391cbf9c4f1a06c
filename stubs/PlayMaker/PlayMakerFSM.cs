// Stand-in for PlayMaker's PlayMakerFSM component (PlayMaker is not available here): holds its Fsm; the state graph is scene data and is not run.
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
	[SerializeField] Fsm fsm = new Fsm();

	public Fsm Fsm { get { return fsm; } }
	public string ActiveStateName { get { return fsm.ActiveStateName; } }
	public FsmVariables FsmVariables { get { return fsm.Variables; } }
}
