/*
 * Finds the object named StageManager, resumes the game through it, and ends the sequencer command
 * within the same Start call.
 */
using UnityEngine;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
	/// <summary>
	/// Performs the Sequence: Resume Game action.
	/// </summary>
	public class SequencerCommandResumeGame : SequencerCommand 
	{
		
		public void Start()
		{
			Debug.Log ("Resume");
			GameObject SM_Object = GameObject.Find ("StageManager");
			StageManager    SM = SM_Object.GetComponent<StageManager>();

			
			SM.ResumeGame();
			Stop();
		}
	}

}
