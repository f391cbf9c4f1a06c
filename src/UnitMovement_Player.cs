using UnityEngine;
using Velvelin;

/// <summary>
/// The player's side of UnitMovement: its parts, stats and battery ammo, the upper-body pose, taking
/// hits and dying. Sylelix_Normal_Movement drives it.
/// </summary>
public class UnitMovement_Player : UnitMovement {

	public Player_Wear player_Wear;
	public Player_FX player_FX;
	public Player_Sound player_Sound;
	public Player_ObjectTip player_ObjectTip;
	public Player_Perception player_Perception;
	public Player_Throw player_Throw;
	public SylelixChat sylelixChat;
	// Pulses the surrounding light's range on each shot.
	public dfTweenFloat surroundingLightRangeObjectTween;

	// Plain helpers, built anew by Init_PlayerInfo.
	[HideInInspector]
	public Player_AimControl player_AimControl;
	[HideInInspector]
	public Player_Interaction player_Interaction;
	[HideInInspector]
	public Player_Weapon player_Weapon;
	[HideInInspector]
	public Player_Flash player_Flash;

	[HideInInspector]
	public PlayerInfo playerInfo;
	[HideInInspector]
	public PlayerStatus playerStatus;
	[HideInInspector]
	public GameStats gameStats;

	public bool forceNoGun;
	public float defaultSpeed;
	public AnimationCurve speedModifier;
	[HideInInspector]
	public float speedModifierIndex;
	[HideInInspector]
	public Vector3 oldPos;
	[HideInInspector]
	public bool isSprite_Active;

	// Battery energy left for the current weapon, and its aim time.
	public int BB_Ammo;
	public float BB_AimTime;

	/// <summary>
	/// The upper-body pose: dragging, the held weapon's pose, or with fists idle or walking.
	/// </summary>
	public string GetAnimationName(Vector3 moveDirection)
	{
		if(playerStatus.currentDragObject != null)
		{
			return "Upper_Drag";
		}

		switch(playerStatus.currentWeapon.handType)
		{
		case Weapon.HandType.Handgun:
			return "Upper_Handgun_Normal";
		case Weapon.HandType.Rifle:
		case Weapon.HandType.Biggun:
			return "Upper_Rifle_Normal";
		case Weapon.HandType.Melee_OneHand:
		case Weapon.HandType.Melee_TwoHand:
			return "Upper_Melee_OneHand_Normal";
		}

		if(moveDirection != Vector3.zero)
		{
			return "Upper_Idle_Walk";
		}
		return "Upper_Idle_Normal";
	}

	/// <summary>
	/// Fades to the pose on layer 0, under the layer 1 fire and attack clips. The walk keeps pace
	/// with the legs.
	/// </summary>
	public override void HandleAnimationUpper(Vector3 moveDirection, float speed)
	{
		string aniName = GetAnimationName(moveDirection);
		UpperBodyAnimation.CrossFade(aniName);
		UpperBodyAnimation[aniName].speed = aniName == "Upper_Idle_Walk" ? speed : 1f;
	}

	/// <summary>
	/// Normal damage, less the physical shield in percent, comes off hp. What gets through also
	/// infects, less the infection shield, unless the player is immune.
	/// </summary>
	public override void OnHit(DamageBase damageBase)
	{
		foreach(Damage damage in damageBase.weapon.damageList)
		{
			if(damage.damageType != Damage.DamageType.Normal)
			{
				continue;
			}

			float damageTaken = damage.GetRandomDamage() * (1f - Mathf.Clamp01(gameStats.shield_Physical * 0.01f));
			gameStats.hp = Mathf.Max(gameStats.hp - damageTaken, 0f);

			float infection = damageTaken * (1f - Mathf.Clamp01(gameStats.shield_Infection * 0.01f));
			if(!gameStats.isInfectionImmune && infection > 0f)
			{
				gameStats.isInfection = true;
				gameStats.infection = Mathf.Clamp(gameStats.infection + infection, 0f, gameStats.hp);
			}
		}
		player_Sound.Play_Damage();
	}

	/// <summary>
	/// The player moves by itself, so it may have no Unit_Status or path follower to stop.
	/// </summary>
	public override void HandleDeath()
	{
		if(unit_Status != null)
		{
			unit_Status.isAlive = false;
		}
		if(aiPath != null)
		{
			aiPath.enabled = false;
		}
		isControllable = false;
	}
}
