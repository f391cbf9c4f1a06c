/*
 * Pauses the stage and starts a named conversation, enabling the child dfInputManager;
 * OnConversationEnd disables it, resumes unless isForcePauseOn is set, and returns the stage FSM
 * to input. References are looked up lazily on the first StartDialogue call, so OnConversationEnd
 * depends on that call having run first.
 */
using UnityEngine;

public class DialogueManager : MonoBehaviour {
	
	StageManager SM;
	PlayMakerFSM         SM_FSM;
	
	PixelCrushers.DialogueSystem.DialogueSystemController DSC;


	public dfInputManager dialogueUI;
	
	
	public bool                 isDialogueOn;
	public bool                 isForcePauseOn;
	
	
	// Use this for initialization
	
	void Awake () 
	{
		DontDestroyOnLoad(this.gameObject);
	}

	
	void Init () 
	{
		SM = GameObject.Find("StageManager").GetComponent <StageManager>();
		SM_FSM = SM.GetComponent <PlayMakerFSM>();
		DSC = GetComponent<PixelCrushers.DialogueSystem.DialogueSystemController>();


		isForcePauseOn = false;
	}
	
	
	public void StartDialogue (string DialogueName) 
	{
		// SM doubles as the "already initialised" flag, so Init runs once and resets
		// isForcePauseOn only then.
		if (SM == null)
		{
			Init ();
		}
		
		
		Debug.Log ("Dialog!");
		SM.PauseGame();

		SM_FSM.Fsm.Event("DIALOGUE");


		isDialogueOn       = true;
		DSC.StartConversation (DialogueName);

		dialogueUI            = GetComponentInChildren <dfInputManager>();
		dialogueUI.enabled    = true;


	}
	
	void OnConversationEnd () 
	{
		dialogueUI.enabled = false;
		
		isDialogueOn = false;
		
		if (isForcePauseOn == false)
		{
			SM.ResumeGame();
		}
		
		
		// Only the "DialogueEventNormal" state is sent back to input; any other active state is
		// left untouched.
		if (SM_FSM.ActiveStateName  ==  "DialogueEventNormal")
		{
			SM_FSM.Fsm.Event("RETURNTOINPUT");
		}
		
		
		
		
	}
}
