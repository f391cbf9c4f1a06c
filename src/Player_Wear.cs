/*
 * Applies the player's worn item to the sprites. Init takes the item in slot 0 of the wearable
 * inventory and calls its HandleEquip; that item must be an Item_Wearable, or the cast throws.
 * SetupWearable takes wearName from the item's effectDescriiption and chooses a hand prefix from
 * it. LoadWear then rebuilds the sprites, and SetUpSprite rebuilds them with punch hands for
 * FistAttack.
 */
using System.Collections.Generic;
using UnityEngine;

public class Player_Wear : MonoBehaviour
{
    public enum Type
    {
        Normal,
        FistAttack
    }

    public string wearName;
    public string handName;
    public Player_SpriteManager spriteManager;
    private PlayerInfo playerInfo;
    private PlayerStatus playerStatus;
    private Sylelix_Normal_Movement playerMovement;
    private static Dictionary<string, int> ro;

    public Player_Wear()
    {
    }

    public void Init(Sylelix_Normal_Movement playerMovementToInit, PlayerInfo playerInfoToInit)
    {
        playerInfo = playerInfoToInit;
        playerStatus = playerInfo.playerStatus;
        playerMovement = playerMovementToInit;

        ItemContainer wearable = playerInfo.playerWearableInventory.itemContainer[0];
        Item_Wearable tempWear = (Item_Wearable)wearable.item;
        tempWear.HandleEquip(wearable);
    }

    public void SetupWearable(Item_Wearable itemToWear)
    {
        Debug.Log("Setup wear : " + itemToWear.itemName);

        wearName = itemToWear.effectDescriiption;

        // MPOSFS gets the _black_ hands, and every other wear gets _normal_. Either prefix starts
        // with the unit name, so unitName X gives X_normal_.
        switch (wearName)
        {
            case "MPOSFS":
                handName = playerMovement.unitName + "_black_";
                break;

            default:
                handName = playerMovement.unitName + "_normal_";
                break;
        }

        LoadWear();
    }

    public void LoadWear()
    {
        // Always passes isPunch as false, then forces the upper-body animation with 0.
        spriteManager.SetupSprite(playerMovement.unitName, wearName, playerStatus.currentWeapon.handType, false);
        playerMovement.ForceHandleAnimationUpper(0f);
    }

    public void SetUpSprite(Type typeToCheck)
    {
        switch (typeToCheck)
        {
            case Type.FistAttack:                
                spriteManager.SetupSprite(playerMovement.unitName, wearName, playerStatus.currentWeapon.handType, true);
                break;

            default:
                spriteManager.SetupSprite(playerMovement.unitName, wearName, playerStatus.currentWeapon.handType, false);
                break;
        }
    }
}
