using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of every door: open, closed, locked (opened with a matching key card from the key
/// inventory), broken or destroyed by hits. Subclasses move the leaves and call these to keep the
/// state and the nav mesh in step.
/// </summary>
[System.Serializable]
public class Door : MonoBehaviour
{
    public bool isLocked;
    public bool isOpen;
    public bool isDestroyed;
    public bool isJustUnlocked;
    public bool isOpenOrClosing;
    // Opened only by events (switches), not by the player's Use key.
    public bool eventDriven;
    // Shown to the player as non-functional.
    public bool isBroken;

    public float HP = 100;

    [DoNotSerialize]
    public string keyNames = string.Empty;
    // Key cards that unlock this door, matched by itemName against the key inventory.
    [DoNotSerialize]
    public List<Item_Keycard> keyItems = new List<Item_Keycard>();

    // Marks the doorway area; hidden when the door is destroyed.
    [DoNotSerialize]
    public GameObject doorTagObject;
    [DoNotSerialize]
    public Bounds doorBounds;
    // Cuts the doorway out of the nav mesh while the door is closed.
    [DoNotSerialize]
    public Pathfinding.NavmeshCut navMeshObs;

    public virtual void lockDoor()
    {
        isLocked = true;
    }

    public virtual void unlockDoor()
    {
        isLocked = false;
    }

    public virtual void OpenDoor()
    {
        isOpen = true;
        SetNavMeshTagState();
    }

    public virtual void CloseDoor()
    {
        isOpen = false;
        SetNavMeshTagState();
    }

    public virtual void HandleInteraction()
    {
        if (eventDriven)
            return;

        if (isOpen)
            CloseDoor();
        else
            OpenDoor();
    }

    /// <summary>
    /// A destroyed door stays open for good: agents pass and nothing can hit it again.
    /// </summary>
    public virtual void DestroyDoor()
    {
        isOpen = true;
        SetNavMeshTagState();
        if (doorTagObject != null)
            doorTagObject.SetActive(false);
        if (collider != null)
            collider.enabled = false;
    }

    /// <summary>
    /// Every damage of the weapon lowers HP; the door is destroyed once when HP reaches 0.
    /// </summary>
    public virtual void OnHit(DamageBase damageBase)
    {
        if (isDestroyed)
            return;

        foreach (Damage damage in damageBase.weapon.damageList)
        {
            HP -= damage.GetRandomDamage();
        }
        if (HP <= 0)
        {
            isDestroyed = true;
            DestroyDoor();
        }
    }

    /// <summary>
    /// The nav mesh is not saved, so after loading it is set again from the door's state.
    /// </summary>
    public virtual void OnDeserialized()
    {
        if (isDestroyed)
            DestroyDoor();
        else
            SetNavMeshTagState();
    }

    /// <summary>
    /// True when a key inventory slot holds one of the accepted key cards.
    /// </summary>
    public virtual bool CanUnlock()
    {
        foreach (ItemContainer itemContainer in StageManager.GM.playerInfo.playerInventory.playerInventory_Key.itemContainer)
        {
            foreach (Item_Keycard keyItem in keyItems)
            {
                if (itemContainer.count > 0 && itemContainer.item.itemName == keyItem.itemName)
                    return true;
            }
        }
        return false;
    }

    public virtual string GetKeyName()
    {
        return keyNames;
    }

    /// <summary>
    /// A closed door blocks the nav mesh through its obstacle; an open or destroyed one lets
    /// agents through.
    /// </summary>
    public void SetNavMeshTagState()
    {
        if (navMeshObs != null)
            navMeshObs.enabled = !isOpen;
    }
}
