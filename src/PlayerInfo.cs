/*
 * Holds references to the player's stats, status, journal and each inventory component, so other
 * code can reach them all through one object.
 */
using UnityEngine;

public class PlayerInfo : MonoBehaviour {

    public GameStats stats;
    public PlayerStatus playerStatus;
    public PlayerInventory playerInventory;
    public PlayerTacticalInventory playerTacticalInventory;
    public PlayerWeaponInventory playerWeaponInventory;
    public PlayerSubWeaponInventory playerSubWeaponInventory;
    public PlayerFlashInventory playerFlashInventory;
    public PlayerWearableInventory playerWearableInventory;
    public PlayerShopInventory playerShopInventory;
    public PlayerResearchInventory playerResearchInventory;
    public PlayerJournal playerJournal;

}
