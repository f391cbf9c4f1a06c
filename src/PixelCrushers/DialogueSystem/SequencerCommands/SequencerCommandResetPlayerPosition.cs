/*
 * Warps the first object tagged Player to the conversation speaker's position through its
 * NavMeshAgent, then ends the sequencer command at once.
 */
using UnityEngine;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
	/// <summary>
	/// Performs the Sequence: ResetPlayerPosition action.
	/// </summary>
	public class SequencerCommandResetPlayerPosition : SequencerCommand 
	{
		
		public void Start()
		{



			// Indexing the result throws if no object carries the Player tag.
			GameObject       player = GameObject.FindGameObjectsWithTag("Player")[0];
			NavMeshAgent player_NavMeshAgent = player.GetComponent<NavMeshAgent>();
			
			Transform	speaker = GetSubject("speaker", null);
			player_NavMeshAgent.Warp (speaker.position);
			
			Stop();
		}
	}

}
