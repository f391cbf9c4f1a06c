/*
 * Drives a two-leaf sliding door, plus an optional extension piece, with DOTween sequences built
 * once in Awake, and decides on each call whether to unlock, open or close. HandleInteraction is
 * the entry point. On a closed door it calls OpenDoor, which either unlocks with a matching
 * keycard or plays the open sequence. On an open door it starts AttemptCloseDoor, which closes
 * only after a physics step in which OnTriggerStay saw no Biomass object in the doorway. Update
 * copies whether either sequence is running into isOpenOrClosing.
 */
using UnityEngine;
using DG;
using DG.Tweening;
using System.Collections;

[System.SerializableAttribute()]
public class MetroDoor : Door {

	[DoNotSerialize]
	public GameObject door1;
	[DoNotSerialize]
	public GameObject door2;
	[DoNotSerialize]
	public Transform extension;
	[DoNotSerialize]
	public Sequence sequenceOpen;
	[DoNotSerialize]
	public Sequence sequenceClose;

	Tween tweenOpen0;
	Tween tweenOpen1;
	Tween tweenClose0;
	Tween tweenClose1;
	Tween tweenExtensionClose;
	Tween tweenExtensionOpen;
	
	[DoNotSerialize]
	public float doorTweenStart;
	[DoNotSerialize]
	public float doorTweenEnd;
	
	bool isObjectInDoor;
	
	void Awake() {
		
		// The leaves move to mirrored Y targets over one second each. For example, a doorTweenEnd
		// of 1.2 sends door1 to +1.2 and door2 to -1.2, so they part in opposite directions.
		tweenOpen0 = door1.transform.DOLocalMoveY (doorTweenEnd, 1, false);
		tweenOpen1 = door2.transform.DOLocalMoveY (-doorTweenEnd, 1, false);
		tweenClose0 = door1.transform.DOLocalMoveY (doorTweenStart, 1, false);
		tweenClose1 = door2.transform.DOLocalMoveY (-doorTweenStart, 1, false);
		
		sequenceOpen = DOTween.Sequence ();
		// Both tweens are inserted at time 0, so the two leaves move together rather than one
		// after the other.
		sequenceOpen.Insert (0, tweenOpen0);
		sequenceOpen.Insert (0, tweenOpen1);
		
		sequenceClose = DOTween.Sequence ();
		sequenceClose.Insert (0, tweenClose0);
		sequenceClose.Insert (0, tweenClose1);
	
		//tween extension ----------------
		if(extension != null){
			// The extension rises to local Y 0.5 while opening and returns to 0 while closing, in
			// step with the leaves.
			tweenExtensionOpen = extension.DOLocalMoveY (0.5f, 1, false);
			tweenExtensionClose = extension.DOLocalMoveY (0, 1, false);
			
			sequenceOpen.Insert (0, tweenExtensionOpen);
			sequenceClose.Insert (0, tweenExtensionClose);
		}
	}
	
	
	
	public override void lockDoor ()
	{
		base.lockDoor ();
	}

	public override void unlockDoor ()
	{
		base.unlockDoor ();
	}
	
	public override void OpenDoor ()
	{
		// The unlock branch plays no open sequence in this call, so the door stays shut until a
		// later OpenDoor call.
		if (isLocked && CanUnlock()) {
			GameManager.playerMovement_Cache.sylelixChat.StopChatMessage();

			unlockDoor ();

		} else if (!isLocked && !sequenceClose.IsPlaying()) {
			base.OpenDoor ();
			sequenceOpen.Restart (true);
		}
	}
	
	IEnumerator SetJustUnlocked()
	{
		isJustUnlocked = true;
		
		yield return new WaitForSeconds (2f);
		
		isJustUnlocked = false;
	}
	
	public override void CloseDoor ()
	{
		// If an object blocks the doorway or the open sequence is still playing, nothing happens
		// here; AttemptCloseDoor is what retries.
		if (!isLocked && !isObjectInDoor && !sequenceOpen.IsPlaying()) {
			
			base.CloseDoor ();

			sequenceClose.Restart (true);
			isObjectInDoor = false;
		}
	}
	

	public override void HandleInteraction ()
	{
		if (eventDriven)
			return;
		
		if (isOpen) {
			// Stopping before starting by name leaves only one close attempt running, even after
			// repeated interactions.
			StopCoroutine ("AttemptCloseDoor");
			StartCoroutine ("AttemptCloseDoor");
		} else {
			StopCoroutine ("AttemptCloseDoor");
			OpenDoor ();
		}
	}
	
	
	void OnTriggerStay (Collider other)
	{
		if (other.gameObject.layer == LayerMask.NameToLayer ("Biomass")) 
			isObjectInDoor = true;
	}
	
	
	IEnumerator AttemptCloseDoor ()
	{
		while (true) {
			
			// The flag is cleared before waiting, so only a trigger stay reported during the next
			// physics step can block the close. While something stays in the doorway, this repeats
			// every fixed update.
			isObjectInDoor = false;
			
			yield return new WaitForFixedUpdate ();
			
			if (!isObjectInDoor) {
				
				// CloseDoor can still refuse, for example while the open sequence plays, but the
				// coroutine ends either way.
				CloseDoor ();
				
				yield break;
				
			}
		}
	}

	public override bool CanUnlock ()
	{
		
		// Keys are matched by item name. Any one listed keycard in the player's key list is
		// enough, and nothing is used up here.
		foreach (string key_itemName in StageManager.GM.playerInfo.playerInventory.playerInventory_Key._keys) {
			foreach (Item_Keycard keyItem in keyItems) {
				if (key_itemName == keyItem.itemName) {
					return true;
				}
			}
		}

		return false;
	}

	void Update ()
	{
		
		if (sequenceOpen.IsPlaying () || sequenceClose.IsPlaying ()) {

			isOpenOrClosing = true;
		} else {
			
			isOpenOrClosing = false;
		}
	}
	
	public override void OnDeserialized ()
	{
		
		// The nav mesh obstacle is disabled when a restored door is open, so agents can path
		// through it.
		if (isOpen) {
		
			navMeshObs.enabled = false;
		} else {
			
			navMeshObs.enabled = true;
		}
	}
}
