using UnityEngine;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
	/// <summary>
	/// Performs the Sequence: Pause Game action.
	/// </summary>
	public class SequencerCommandPauseGame : SequencerCommand 
	{
		
		public void Start()
		{
			// Needs an object named StageManager in the scene, or this throws.
			GameObject SM_Object = GameObject.Find ("StageManager");
			StageManager    SM = SM_Object.GetComponent<StageManager>();
			
			
			SM.PauseGame();
			// Stop ends the command at once so the sequence does not wait.
			Stop();
		}
	}

}
