/*
 * Equips the player's current weapon and applies the mods in slot 0 of the weapon inventory. Init
 * equips the default weapon when that slot is empty, then calls the slot item's HandleEquip.
 * SetCurrentWeapon hides the previous weapon object. SetUpWeapon fills playerStatus.currentWeapon,
 * attaches the weapon object to the right hand, and ends with LoadGunProperty, which applies each
 * mod and sets up playerMovement.FC and the aim target. Reloads run as coroutines on
 * playerMovement, since this class is not a MonoBehaviour.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class Player_Weapon
{
    private PlayerInfo playerInfo;
    private PlayerStatus playerStatus;
    private Sylelix_Normal_Movement playerMovement;
    /// <summary>
    /// Every weapon object attached by SetUpWeapon, kept so DestroyAllWeapon can remove them.
    /// </summary>
    private List<Transform> weapons;
    // The running reload and its battery, so Cancel_Reload can stop it and free the battery.
    private IEnumerator reload;
    private ItemCtrl reloadBattery;

    public Player_Weapon()
    {
    }

    public void Init(Sylelix_Normal_Movement playerMovementToInit, PlayerInfo playerInfoToInit)
    {
        playerInfo = playerInfoToInit;
        playerStatus = playerInfo.playerStatus;
        playerMovement = playerMovementToInit;

        // Created only once, so a second Init keeps the weapons already recorded.
        if(weapons == null)
        {
            weapons = new List<Transform>();
        }

        ItemContainer currentEquippedWeapon = playerInfo.playerWeaponInventory.itemContainer[0];

        // An empty slot falls back to the default weapon before HandleEquip runs for the slot's
        // item.
        if (currentEquippedWeapon.item.itemName == "Empty")
        {
            SetCurrentWeapon(playerStatus.defaultWeapon, true);
        }

        currentEquippedWeapon.item.HandleEquip(currentEquippedWeapon);
    }

    public void SetCurrentWeapon(Velvelin.Weapon weapon, bool forceFist)
    {
        // A weapon object that is the player's own object is never deactivated; the reference is
        // just dropped.
        if (playerStatus.currentWeaponGameObject != null)
        {
            if (playerStatus.currentWeaponGameObject != playerStatus.gameObject)
            {
                playerStatus.currentWeaponGameObject.SetActive(false);
            }
            else
            {
                playerStatus.currentWeaponGameObject = null;
            }
        }

        // forceFist ignores the weapon argument and equips playerStatus.defaultWeapon.
        if (forceFist)
        {
            SetUpWeapon(playerStatus.defaultWeapon);
        }
        else
        {
            SetUpWeapon(weapon);
        }
    }

    private void SetUpWeapon(Velvelin.Weapon weapon)
    {
        // The weapon data goes into currentWeapon first. LoadGunProperty at the end then applies
        // the mods to currentWeapon, after the weapon object is attached.
        playerStatus.currentWeapon.Copy(weapon);

        if (playerStatus.currentWeapon.handType != Velvelin.Weapon.HandType.Fist)
        {
            playerMovement.isSprite_Active = true;
        }

        // A weapon whose component sits on the player's own object has no separate object to
        // attach, so currentWeaponGameObject stays null.
        if (weapon.gameObject != playerStatus.gameObject)
        {
            playerStatus.currentWeaponGameObject = weapon.gameObject;
        }
        else
        {
            playerStatus.currentWeaponGameObject = null;
        }

        playerMovement.player_Wear.SetUpSprite(Player_Wear.Type.Normal);

        if ( playerStatus.currentWeaponGameObject != playerStatus.gameObject && playerStatus.currentWeaponGameObject != null)
        {
            // The weapon is parented to the first attach point of the right hand sprite and reset
            // to that point's position and rotation before being shown.
            playerStatus.currentWeaponGameObject.transform.parent = playerMovement.player_Wear.spriteManager.R_hand.GetComponent<tk2dSpriteAttachPoint>().attachPoints[0];
            playerStatus.currentWeaponGameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
            playerStatus.currentWeaponGameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
            playerStatus.currentWeaponGameObject.SetActive(true);
            weapons.Add(playerStatus.currentWeaponGameObject.transform);
        }

        LoadGunProperty();
    }

    public void LoadGunProperty()
    {
        playerMovement.BB_AimTime = playerStatus.currentWeapon.aimTime;

        // Only sub-items with a count above zero are applied. The index i is passed on so each
        // handler reads Effect_Value[i], the value paired with Effect_Type[i].
        foreach (SubItemContainer subContainer in playerInfo.playerWeaponInventory.itemContainer[0].itemContainerSub)
        {
            if (subContainer.count > 0)
            {
                for(int i = 0; i < subContainer.item.Effect_Type.Count; i ++)
                {
                    Item.Effect effectType = subContainer.item.Effect_Type[i];

                    switch (effectType)
                    {
                        case Item.Effect.StunDuration:
                            HandleMod_StunDuration(subContainer, i);
                            break;

                        case Item.Effect.EnergyCapacity:
                            HandleMod_EnergyCapacity(subContainer, i);
                            break;

                        case Item.Effect.EnergyEfficiency:
                            HandleMod_EnergyEfficiency(subContainer, i);
                            break;

                        case Item.Effect.Range:
                            HandleMod_Range(subContainer, i);
                            break;

                        case Item.Effect.Accuracy:
                            HandleMod_Accuracy(subContainer, i);
                            break;

                        case Item.Effect.ExtraDamage:
                            HandleMod_ExtraDamage(subContainer, i);
                            break;

                        case Item.Effect.RateOfFire:
                            HandleMod_RateOfFire(subContainer, i);
                            break;

                        case Item.Effect.NumberOfShots:
                            HandleMod_NumberOfShots(subContainer, i);
                            break;

                        case Item.Effect.AngleOfShots:
                            HandleMod_AngleOfShots(subContainer, i);
                            break;

                        default:
                            break;
                    }
                }
            }
        }

        // Clamped after the mods, since an EnergyCapacity mod may have changed energyMax.
        this.playerMovement.BB_Ammo = Mathf.Clamp(this.playerMovement.BB_Ammo, 0, playerStatus.currentWeapon.energyMax);
        StageManager.UI_control.ui_Cursor.SetAimTime(this.playerMovement.BB_AimTime);
        playerMovement.FC.interval = playerStatus.currentWeapon.shotInterval;
        if (playerStatus.currentWeaponGameObject != null)
        {
            playerMovement.FC.sourcePos = playerStatus.currentWeaponGameObject.transform.position;
        }
        else
        {
            playerMovement.FC.sourcePos = playerMovement.FC.transform.position;
        }

        // Disabled first so each branch decides when FC comes back: melee at once, ranged only
        // after the delay and only with ammo left.
        playerMovement.FC.enabled = false;

        if (playerStatus.currentWeapon.isMeleeWeapon())
        {
            // For melee, the look-at target is placed at the FC transform's position and used as
            // the emitter.
            playerMovement.gunLookAtTarget.localPosition = playerMovement.FC.transform.position;
            playerMovement.FC.emitter = playerMovement.gunLookAtTarget;
            playerMovement.FC.enabled = true;
        }
        else
        {
            // For ranged weapons, the look-at target sits range units ahead along local forward.
            // Attach point 0 of the weapon object becomes the emitter, and point 1 the effect
            // emission point.
            playerMovement.gunLookAtTarget.localPosition = Vector3.forward * playerStatus.currentWeapon.range;

            if (playerStatus.currentWeaponGameObject != null)
            {
                playerMovement.FC.emitter = playerStatus.currentWeaponGameObject.GetComponent<tk2dSpriteAttachPoint>().attachPoints[0];
                playerStatus.currentWeapon.fxEmission = playerStatus.currentWeaponGameObject.GetComponent<tk2dSpriteAttachPoint>().attachPoints[1];
            }

            if (this.playerMovement.BB_Ammo > 0)
            {
                // With no ammo, FC stays disabled until a reload finishes.
                DelayEnableWeapon(0.5f);
            }
        }

        // 0.2 is passed for any weapon held in the hands, and 0 for fists.
        if (playerStatus.currentWeapon.handType != Velvelin.Weapon.HandType.Fist)
        {
            playerMovement.ForceHandleAnimationUpper(0.2f);
        }
        else
        {
            playerMovement.ForceHandleAnimationUpper(0f);
        }
    }

    private void DelayEnableWeapon(float sec)
    {
        playerMovement.StartCoroutine(DelayEnableWeaponCoroutine(sec));
    }

    IEnumerator DelayEnableWeaponCoroutine(float sec)
    {
        yield return new WaitForSeconds(sec);

        playerMovement.FC.enabled = true;

        yield break;
    }

    /// <summary>
    /// Returns at once when ammo is already at energyMax. A melee weapon only re-enables FC. A
    /// ranged reload needs a battery of the weapon's batteryType, at least one battery, and no
    /// reload in progress. The battery stays locked until OnReload or Cancel_Reload unlocks it.
    /// </summary>
    public void DoReload(ItemCtrl batteryControl)
    {
        if (this.playerMovement.BB_Ammo == playerStatus.currentWeapon.energyMax)
        {
            return;
        }

        if (!playerStatus.currentWeapon.isMeleeWeapon())
        {
            Item_Battery battery = batteryControl.itemInfo.item as Item_Battery;

            if (playerStatus.currentWeapon.batteryType == battery.batteryType && this.playerMovement.BB_Ammo < playerStatus.currentWeapon.energyMax)
            {
                if (batteryControl.itemInfo.count > 0 && !playerStatus.currentWeapon.isReloading)
                {
                    playerMovement.FC.enabled = false;
                    batteryControl.Lock();
                    StageManager.UI_control.playerChat.AddChat("Reloading", Color.white);

                    reload = this.OnReload(batteryControl);
                    reloadBattery = batteryControl;
                    // Started on playerMovement because this class has no MonoBehaviour of its own
                    // to run coroutines.
                    this.playerMovement.StartCoroutine(reload);
                }
            }
        }
        else
        {
            playerMovement.FC.enabled = true;
        }
    }

    private IEnumerator OnReload(ItemCtrl batteryControl)
    {
        if (!string.IsNullOrEmpty(playerStatus.currentWeapon.reloadSound))
        {
            MasterAudio.PlaySound3DAtVector3AndForget(playerStatus.currentWeapon.reloadSound, playerMovement.transform.position);
        }

        playerStatus.currentWeapon.isReloading = true;
        StageManager.UI_control.Start_AmmoReload();
        
        float reloadProgressTime = 0f;
        float reloadProgress = 0f;

        // Each pass waits for the end of a frame. Progress is elapsed time over reloadTime, so
        // with a 2 second reload, 1 second elapsed shows 0.5. The loop runs until the elapsed time
        // passes reloadTime, so the last reported value can slightly exceed 1.
        while (reloadProgressTime <= playerStatus.currentWeapon.reloadTime)
        {
            reloadProgressTime += Time.deltaTime;
            reloadProgress = reloadProgressTime / playerStatus.currentWeapon.reloadTime;

            StageManager.UI_control.Update_ReloadProgress(reloadProgress);

            yield return new WaitForEndOfFrame();
        }

        StageManager.UI_control.Update_ReloadProgress(0f);

        // The battery's first Effect_Value is truncated and added. 30 ammo plus a 50 battery gives
        // 80, while a 90 battery gives 120, clamped to an energyMax of 100, so the surplus is
        // lost.
        this.playerMovement.BB_Ammo += (int)batteryControl.itemInfo.item.Effect_Value[0];
        this.playerMovement.BB_Ammo = Mathf.Clamp(this.playerMovement.BB_Ammo, 0, playerStatus.currentWeapon.energyMax);
        // Written back to slot 0 so the equipped weapon item keeps the reloaded amount.
        playerInfo.playerWeaponInventory.itemContainer[0].value = this.playerMovement.BB_Ammo;

        if (this.playerMovement.BB_Ammo > 0)
        {
            playerMovement.FC.enabled = true;
        }

        playerStatus.currentWeapon.isReloading = false;
        playerMovement.FC.enabled = true;
        StageManager.UI_control.Update_AmmoStats();
        StageManager.UI_control.End_AmmoReload();
        batteryControl.Unlock();
        // The battery count drops only here, at the end of a completed reload.
        batteryControl.UpdateCount(batteryControl.itemInfo.count - 1);

        yield break;
    }

    /// <summary>
    /// Cancelling before the coroutine ends skips the count decrement, so the battery is unlocked
    /// without being used up.
    /// </summary>
    public void Cancel_Reload()
    {
        if (reload != null)
        {
            playerMovement.StopCoroutine(reload);
            reloadBattery.Unlock();
        }
        playerStatus.currentWeapon.isReloading = false;
        StageManager.UI_control.End_AmmoReload();
        playerMovement.FC.enabled = true;
    }

    public void DestroyAllWeapon()
    {
        foreach (Transform weapon in weapons)
        {
            UnityEngine.Object.Destroy(weapon.gameObject);
        }
    }

    private void HandleMod_StunDuration(SubItemContainer subContainer, int index)
    {
        // Adds the value to the stun damage's maximum only; a weapon without stun damage is left
        // unchanged.
        Damage damage = playerStatus.currentWeapon.GetDamageOfType(Damage.DamageType.Stun);

        if (damage != null)
        {
            damage.damageMaxValue += subContainer.item.Effect_Value[index];
        }
    }

    private void HandleMod_EnergyCapacity(SubItemContainer subContainer, int index)
    {
        // The value is in hundredths: 300 adds 3 to energyMax.
        playerStatus.currentWeapon.energyMax += Mathf.RoundToInt(subContainer.item.Effect_Value[index] / 100f);
    }

    private void HandleMod_EnergyEfficiency(SubItemContainer subContainer, int index)
    {
        // A percentage of the current cost: cost 10 with value 80 gives 8. The clamp keeps at
        // least 1, so a value of 0 still costs 1.
        playerStatus.currentWeapon.energyCost = Mathf.RoundToInt(playerStatus.currentWeapon.energyCost * (subContainer.item.Effect_Value[index] / 100f));
        playerStatus.currentWeapon.energyCost = Mathf.Clamp(playerStatus.currentWeapon.energyCost, 1, 999);
    }

    private void HandleMod_Range(SubItemContainer subContainer, int index)
    {
        playerStatus.currentWeapon.range += (int)subContainer.item.Effect_Value[index];
    }

    private void HandleMod_Accuracy(SubItemContainer subContainer, int index)
    {
        // Assigns rather than adds, so with several Accuracy mods the last one processed sets
        // critialChance.
        playerStatus.currentWeapon.critialChance = (int)subContainer.item.Effect_Value[index];
    }

    private void HandleMod_ExtraDamage(SubItemContainer subContainer, int index)
    {
        // Shifts both ends of the normal damage range by the same amount, if the weapon has normal
        // damage.
        Damage damage = playerStatus.currentWeapon.GetDamageOfType(Damage.DamageType.Normal);

        if (damage != null)
        {
            damage.damageMinValue += subContainer.item.Effect_Value[index];
            damage.damageMaxValue += subContainer.item.Effect_Value[index];
        }
    }

    private void HandleMod_RateOfFire(SubItemContainer subContainer, int index)
    {
        // Value 40 gives shotInterval * (1 - 0.5 * 0.4), so 1.0 becomes 0.8; value 100 halves the
        // interval.
        playerStatus.currentWeapon.shotInterval *= (1f - 0.5f * (subContainer.item.Effect_Value[index] * 0.01f));
    }

    private void HandleMod_NumberOfShots(SubItemContainer subContainer, int index)
    {
        playerStatus.currentWeapon.shotsPerFire += subContainer.item.Effect_Value[index];
    }

    private void HandleMod_AngleOfShots(SubItemContainer subContainer, int index)
    {
        // Grows the angle by a percentage of itself: angle 10 with value 50 becomes 15.
        playerStatus.currentWeapon.angle += playerStatus.currentWeapon.angle * (subContainer.item.Effect_Value[index] / 100f);
    }
}
