/*
 * Animates a two-leaf sliding door with DOTween sequences. The door can be opened with keycards,
 * damaged and destroyed. Awake builds a space-separated list of key names and the tweens.
 * HandleInteraction then either opens the door, or starts AttemptCloseDoor, which waits for a
 * physics step with no Biomass in the doorway. Unlocking uses up one of each matching keycard and
 * opens after a half-second delay. Any other open runs the open sequence and calls base.OpenDoor
 * only once it completes. Neither open nor close starts while either sequence is playing.
 */
using UnityEngine;
using DG;
using DG.Tweening;
using System.Collections;

[System.SerializableAttribute()]
public class SlideDoor : Door
{
    [DoNotSerialize]
    public GameObject door1;
    [DoNotSerialize]
    public GameObject door2;
    [DoNotSerialize]
    public Sequence sequenceOpen;
    [DoNotSerialize]
    public Sequence sequenceClose;

    Tween tweenOpen0;
    Tween tweenOpen1;
    Tween tweenClose0;
    Tween tweenClose1;

    [DoNotSerialize]
    public float doorTweenStart;
    [DoNotSerialize]
    public float doorTweenEnd;


    bool isObjectInDoor;


    void Awake()
    {
        // GetKeyName returns this string. For keycards named A and B it reads "A B " with a
        // trailing space.
        keyNames = string.Empty;

        foreach (Item_Keycard keyItem in keyItems)
        {
            keyNames += keyItem.itemName + " ";
        }
        SetupTweens();
        // The door tag object's collider bounds are cached once here, so later moves of that
        // object do not update them.
        doorBounds = doorTagObject.collider.bounds;
    }

    public void SetupTweens()
    {
        tweenOpen0 = door1.transform.DOLocalMoveY(doorTweenEnd, 1, false);
        tweenOpen1 = door2.transform.DOLocalMoveY(-doorTweenEnd, 1, false);
        tweenClose0 = door1.transform.DOLocalMoveY(doorTweenStart, 1, false);
        tweenClose1 = door2.transform.DOLocalMoveY(-doorTweenStart, 1, false);

        sequenceOpen = DOTween.Sequence();
        sequenceOpen.Insert(0, tweenOpen0);
        sequenceOpen.Insert(0, tweenOpen1);

        sequenceClose = DOTween.Sequence();
        sequenceClose.Insert(0, tweenClose0);
        sequenceClose.Insert(0, tweenClose1);

    }

    /// <summary>
    /// SetUpdate(true) makes both sequences ignore time scale, so the door can still move while the
    /// game is paused.
    /// </summary>
    public void SetIndependentOfTimeTween()
    {
        sequenceOpen.SetUpdate(true);
        sequenceClose.SetUpdate(true);
    }


    public override void lockDoor()
    {
        base.lockDoor();
    }

    public override void unlockDoor()
    {
        base.unlockDoor();

        // One unit is taken from each key container whose item matches a listed keycard. The key
        // UI is refreshed after each decrement.
        if (keyItems.Count > 0)
        {
            foreach (ItemContainer itemContainer in StageManager.GM.playerInfo.playerInventory.playerInventory_Key.itemContainer)
            {
                foreach (Item_Keycard keyItem in keyItems)
                {
                    if (itemContainer.item.itemName == keyItem.itemName)
                    {
                        
                        itemContainer.count--;
						StageManager.GM.ui_Control.Update_Key();

                    }
                }
            }
        
        }
    }

    public override void OpenDoor()
    {
        if (isLocked && CanUnlock())
        {
            GameManager.playerMovement_Cache.sylelixChat.StopChatMessage();

            unlockDoor();

            // Unlocking plays the unlock sound and then opens through OpenDoorDelay in the same
            // call.
            MasterAudio.PlaySound3DAtVector3AndForget("Env_Unlock door", this.transform.position);

            StartCoroutine(OpenDoorDelay());

        }
        else if (!isLocked && !sequenceClose.IsPlaying() && !sequenceOpen.IsPlaying())
        {
            StartCoroutine(PlayOpenTween());
        }
    }

    IEnumerator PlayOpenTween()
    {
        MasterAudio.PlaySound3DAtVector3AndForget("Env_Single_door_open", this.transform.position);
        sequenceOpen.Restart(true);
        
        // base.OpenDoor runs only after the slide finishes, so the door counts as open only once
        // the leaves are fully apart.
        yield return sequenceOpen.WaitForCompletion();

        base.OpenDoor();


    }

    IEnumerator OpenDoorDelay()
    {
        MasterAudio.PlaySound3DAtVector3AndForget("Env_Single_door_open", this.transform.position);

        // Here, unlike in PlayOpenTween, base.OpenDoor follows the restart at once instead of
        // waiting for the slide to complete.
        yield return new WaitForSeconds(0.5f);

        sequenceOpen.Restart(true);

        base.OpenDoor();
    }
    

    IEnumerator SetJustUnlocked()
    {
        isJustUnlocked = true;

        yield return new WaitForSeconds(2f);

        isJustUnlocked = false;
    }

    public override void CloseDoor()
    {
        // Closing also needs both sequences idle, so a close that arrives during the opening slide
        // does nothing.
        if (!isLocked && !sequenceClose.IsPlaying() && !sequenceOpen.IsPlaying())
        {
            base.CloseDoor();

            sequenceClose.Restart(true);

            isObjectInDoor = false;

        }
    }

    public override void OnHit(DamageBase damageBase)
    {
        foreach (Damage damage in damageBase.weapon.damageList)
        {
            float damageAmount = damage.GetRandomDamage();

            // Each damage entry in the weapon is rolled and subtracted in turn. If HP reaches zero
            // partway through, DestroyDoor runs, and any further entries can call it again.
            HP -= damageAmount;
            if (HP <= 0)
            {
                isDestroyed = true;

                DestroyDoor();
            }

        }
    }

    /// <summary>
    /// The leaves are hidden and the door is marked open, which removes the collider and tag
    /// object, so the doorway stays passable.
    /// </summary>
    public override void DestroyDoor()
    {
        door1.SetActive(false);
        door2.SetActive(false);
        isOpen = true;

        SetNavMeshTagState();
        doorTagObject.gameObject.SetActive(false);
        collider.enabled = false;

    }

    public override void HandleInteraction()
    {
        if (eventDriven)
            return;

        if (isOpen)
        {
            // Stopping before starting by name leaves only one close attempt running.
            StopCoroutine("AttemptCloseDoor");
            StartCoroutine("AttemptCloseDoor");
        }
        else
        {
            StopCoroutine("AttemptCloseDoor");
            OpenDoor();
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Biomass"))
            isObjectInDoor = true;

    }

    IEnumerator AttemptCloseDoor()
    {
        while (true)
        {
            // The flag is cleared before each physics step. Only a Biomass trigger stay reported
            // during that step keeps the loop waiting.
            isObjectInDoor = false;

            yield return new WaitForFixedUpdate();

            if (!isObjectInDoor)
            {
                CloseDoor();
                yield break;
            }
        }
    }

    public override bool CanUnlock()
    {
        foreach (ItemContainer itemContainer in StageManager.GM.playerInfo.playerInventory.playerInventory_Key.itemContainer)
        {
            foreach (Item_Keycard keyItem in keyItems)
            {
                // Only containers with a positive count match, so a used-up keycard no longer
                // unlocks the door.
                if (itemContainer.count > 0 && itemContainer.item.itemName == keyItem.itemName)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public override string GetKeyName()
    {
        return keyNames;
    }

    void Update()
    {

        if (sequenceOpen.IsPlaying() || sequenceClose.IsPlaying())
        {
            isOpenOrClosing = true;
        }
        else
        {
            isOpenOrClosing = false;
        }
    }

}
