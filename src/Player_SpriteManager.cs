/*
 * Picks and assigns the sprite for each body part of the player from a unit base name, a wear name
 * and the weapon hand type. SetupSprite builds the prefix baseName_wearName_ and takes the hand
 * prefix from the cached movement's player_Wear. The hand type then chooses the hand sprites and
 * whether the arms are raised. Raised arms use the plain prefix, sort above the hanging layer and
 * hide the idle shoulders; lowered arms use the Idle_ variants and walking hands. The prefixes
 * used are stored in oldName and oldArmName for the early-return check.
 */
using UnityEngine;

public class Player_SpriteManager : MonoBehaviour
{
    public tk2dSprite head;
    public tk2dSprite body;
    public tk2dSprite shoulderPad;
    public tk2dSprite L_IdleShoulder;
    public tk2dSprite L_arm;
    public tk2dSprite L_arm2;
    public tk2dSprite L_hand;
    public tk2dSprite L_leg;
    public tk2dSprite L_foot;
    public tk2dSprite R_IdleShoulder;
    public tk2dSprite R_arm;
    public tk2dSprite R_arm2;
    public tk2dSprite R_hand;
    public tk2dSprite R_leg;
    public tk2dSprite R_foot;
    public tk2dSprite Backpack;
    public tk2dSprite Dead;

    public dfTweenGroup tweenGroup;

    private tk2dSpriteAnimator deathAnimator;
    private static int maxLayerOrder = 0;
    private string oldName;
    private string oldHandName;
    private string oldArmName;
    private string handName;
    private bool isArmUp;

    public Player_SpriteManager()
    {
    }

    public void SetupSprite(string baseName, string wearName, Velvelin.Weapon.HandType handType, bool isPunch)
    {
        string spritePrefix = baseName + "_" + wearName + "_";
        string armPrefix = baseName;
        // Read before the early return, so handName is updated even when no sprite changes.
        // Player_Wear must have set its handName before this call.
        handName = GameManager.playerMovement_Cache.player_Wear.handName;
		
        if (this.oldName == spritePrefix && this.oldArmName == armPrefix)
        {
            return;
        }

        // Handgun and Rifle share the gun hand sprites. A hand type outside these cases leaves
        // isArmUp at its previous value.
        switch (handType)
        {
            case Velvelin.Weapon.HandType.Fist:
                this.L_hand.SetSprite(handName + "hand_L");
                this.R_hand.SetSprite(handName + "hand_R");
                this.isArmUp = false;
                break;

            case Velvelin.Weapon.HandType.Handgun:
                this.L_hand.SetSprite(handName + "hand_gun_L");
                this.R_hand.SetSprite(handName + "hand_gun_R");
                this.isArmUp = true;
                break;

            case Velvelin.Weapon.HandType.Rifle:
                this.L_hand.SetSprite(handName + "hand_gun_L");
                this.R_hand.SetSprite(handName + "hand_gun_R");
                this.isArmUp = true;
                break;

            case Velvelin.Weapon.HandType.Melee_OneHand:
                this.L_hand.SetSprite(handName + "hand_L");
                this.R_hand.SetSprite(handName + "hand_meleeOneHand_R");
                this.isArmUp = true;
                break;

            case Velvelin.Weapon.HandType.Melee_TwoHand:
                this.L_hand.SetSprite(handName + "hand_meleeTwoHand_L");
                this.R_hand.SetSprite(handName + "hand_meleeTwoHand_R");
                this.isArmUp = true;
                break;
        }

        // A punch replaces whatever hands the hand type chose and always raises the arms.
        if (isPunch)
        {
            this.L_hand.SetSprite(handName + "hand_punch_L");
            this.R_hand.SetSprite(handName + "hand_punch_R");
            this.isArmUp = true;
        }

        // Example: baseName A and wearName B give prefix A_B_. Raised arms then use A_B_upper arm,
        // and lowered arms use A_B_Idle_upper arm. Sorting order 16 rather than 14 draws raised
        // arms above the order used when they hang.
        if (this.isArmUp)
        {
            armPrefix = spritePrefix;
            this.L_arm.SortingOrder = 16;
            this.R_arm.SortingOrder = 16;
            this.L_IdleShoulder.gameObject.SetActive(false);
            this.R_IdleShoulder.gameObject.SetActive(false);
        }
        else
        {
            armPrefix = spritePrefix + "Idle_";
            this.L_arm.SortingOrder = 14;
            this.R_arm.SortingOrder = 14;
            this.L_IdleShoulder.gameObject.SetActive(true);
            this.R_IdleShoulder.gameObject.SetActive(true);
            // Lowered arms always get walking hands, replacing the sprites chosen by the hand type
            // above.
            this.L_hand.SetSprite(handName + "hand_walk_L");
            this.R_hand.SetSprite(handName + "hand_walk_R");
        }

        this.head.SetSprite(spritePrefix + "head");
        this.body.SetSprite(spritePrefix + "body");
        this.shoulderPad.SetSprite(spritePrefix + "shoulder");
        // Idle shoulder sprites are set even while hidden, so they are already correct when the
        // arms drop.
        this.L_IdleShoulder.SetSprite(spritePrefix + "Idle_shoulder");
        this.R_IdleShoulder.SetSprite(spritePrefix + "Idle_shoulder");
        this.L_arm.SetSprite(armPrefix + "upper arm");
        this.L_arm2.SetSprite(armPrefix + "lower arm");
        this.R_arm.SetSprite(armPrefix + "upper arm");
        this.R_arm2.SetSprite(armPrefix + "lower arm");
        this.L_leg.SetSprite(spritePrefix + "leg");
        this.R_leg.SetSprite(spritePrefix + "leg");
        this.L_foot.SetSprite(spritePrefix + "foot");
        this.R_foot.SetSprite(spritePrefix + "foot");
        this.oldName = spritePrefix;
        this.oldArmName = armPrefix;
    }

    public void Equip_Backpack(string name)
    {
        this.Backpack.SetSprite(name);
    }

    public void Refresh()
    {
        this.L_hand.transform.localScale = Vector3.one;
    }
}
