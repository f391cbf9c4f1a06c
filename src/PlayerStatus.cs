/*
 * Holds the player's state flags, such as paused, inventory open, dragging or attacking, plus
 * references to the open container, interacting object, dragged object and weapons.
 */
using UnityEngine;
using Velvelin;

public class PlayerStatus : MonoBehaviour
{
    public bool isPaused;
    public bool isLoading;
    public bool isInventory;
    public bool isRecycle;
    public bool isGameOver;
    public bool isViewFixed;
    public bool isCloseToWall;
    public bool isPerfectAim;
    public bool isDrag;
    public bool isAttack;
    public Container currentOpenContainer;
    public InteractingObject currentInteractingObject;
    public GameObject currentDragObject;

    public Weapon currentWeapon;
    public Weapon defaultWeapon;
    public GameObject currentWeaponGameObject;
}
