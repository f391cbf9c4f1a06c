/*
 * Sends the event named by the command's first parameter to the PlayMaker FSM on the speaker, then
 * ends the command immediately.
 */
using UnityEngine;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
	/// <summary>
	/// Performs the Sequence: SendFSMEvent action.
	/// </summary>
	public class SequencerCommandSendFSMEvent : SequencerCommand 
	{
		
		public void Start()
		{
			string        eventName = GetParameter(0);
			PlayMakerFSM       fsm = GetSubject("speaker").GetComponent<PlayMakerFSM>();
			


			fsm.Fsm.Event(eventName);
			
			Stop();
		}
	}

}
