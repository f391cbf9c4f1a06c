/*
 * Player controller built on UnitMovement_Player. Awake prepares shared variables and keeps the
 * object across scene loads. Init_PlayerInfo, also reached through ResetPlayerStatus, creates the
 * aim, interaction, weapon and flash helpers from the game manager's player info; it must run
 * before Update, which uses them. Update drains the flashlight and handles interaction, inventory
 * input and the drag state. FixedUpdate aims the upper body, works out speed from sprint, stamina,
 * fracture, adrenalin, infection, weight and any dragged object, then moves the player and clamps
 * it onto the pathfinding graph. HandlePlayerAttack starts attacks; melee hits and their end
 * arrive later as animation events.
 */
using UnityEngine;
using PathologicalGames;
using DarkTonic.MasterAudio;
using DG.Tweening;
using Pathfinding;
using Velvelin;

public class Sylelix_Normal_Movement : UnitMovement_Player {
	
	void Awake () 
	{
		SetupVariables();

		CreateBaseName();
		// When forceNoGun is set, FC keeps whatever enabled state it already had.
		if(!forceNoGun)
		{
			FC.enabled = true;
		}

		DontDestroyOnLoad(gameObject);
	}

	public void ResetPlayerStatus()
	{
		Init_PlayerInfo();
	
		playerStatus.isInventory = false;
		playerStatus.isGameOver = false;
		playerStatus.isViewFixed = false;
		playerStatus.isPerfectAim = false;

		isControllable = true;

		// Only child lights whose name contains SurroundingLight are reset, to range 1.8.
		PointLight2D[] lights = GetComponentsInChildren<PointLight2D>();
		foreach(PointLight2D light in lights)
		{
			if(light.gameObject.name.Contains("SurroundingLight"))
			{
				light.range = 1.8f;
			}
		}
	}
	
	/// <summary>
	/// Call when player start from GameOver - this has to be different with
	/// normal load game, since load game will preload this information when
	/// level is loaded
	/// </summary>
	public void Init_PlayerInfo()
	{
		playerInfo = GM.playerInfo;
		playerStatus = playerInfo.playerStatus;
		gameStats = playerInfo.stats;
		player_Wear.Init(this, playerInfo);
		player_FX.Init();

		player_AimControl = new Player_AimControl();
		player_AimControl.Init(playerInfo);

		player_Interaction = new Player_Interaction();
		player_Interaction.Init(this, playerStatus);

		player_Weapon = new Player_Weapon();
		player_Weapon.Init(this, playerInfo);

		player_Flash = new Player_Flash();
		player_Flash.Init(this, playerInfo);
		
		player_Sound.enabled = true;
		player_Sound.Init(playerInfo.stats);
		
		// Init_PlayerInfo ends with TC disabled and FC enabled.
		TC.enabled = false;
		
		FC.enabled = true;
		// This only shows the light if SetupFlash has already attached one.
		player_Flash.ToggleFlashLight(gameStats.isFlashLightOn);
	}
	
	public override void CreateBaseName ()
	{
	}
	
	void Start () 
	{
		TC.targets.Clear();
		TC.perimeter.Clear();
		TC.perimeter.gameObject.SetActive(false);

		isControllable = true;
		FC.canFire = true;

		surroundingLightRangeObjectTween.gameObject.SetActive(true);
		
		// Attack and fire clips go on layer 1, so they take precedence over the idle, walk, drag
		// and carry clips on layer 0.
		UpperBodyAnimation["Upper_Handgun_Fire"].speed = 1f;
		UpperBodyAnimation["Upper_Handgun_Fire"].layer = 1;
		
		UpperBodyAnimation["Upper_Rifle_Fire"].speed = 1f;
		UpperBodyAnimation["Upper_Rifle_Fire"].layer = 1;
		
		UpperBodyAnimation["Upper_Melee_OneHand_Attack01"].speed = 1f;
		UpperBodyAnimation["Upper_Melee_OneHand_Attack01"].layer = 1;

		UpperBodyAnimation["Upper_Melee_OneHand_Attack02"].speed = 1f;
		UpperBodyAnimation["Upper_Melee_OneHand_Attack02"].layer = 1;
		
		UpperBodyAnimation["Upper_Melee_Fist_Attack01"].speed = 1f;
		UpperBodyAnimation["Upper_Melee_Fist_Attack01"].layer = 1;

		UpperBodyAnimation["Upper_Melee_Fist_Attack02"].speed = 1f;
		UpperBodyAnimation["Upper_Melee_Fist_Attack02"].layer = 1;
		
		UpperBodyAnimation["Upper_Rifle_Normal"].layer = 0;
		UpperBodyAnimation["Upper_Handgun_Normal"].layer = 0;
		UpperBodyAnimation["Upper_Drag"].layer = 0;
		UpperBodyAnimation["Upper_Melee_OneHand_Normal"].layer = 0;
		UpperBodyAnimation["Upper_Idle_Normal"].layer = 0;
		UpperBodyAnimation["Upper_Idle_Walk"].layer = 0;
		
		oldPos = transform.position;
	}
	
	void Update () 
	{
		// While paused nothing runs, not even battery drain. While only uncontrollable, the
		// flashlight still drains but input is ignored.
		if(playerStatus.isPaused)
		{
			return;
		}

		player_Flash.Update_FlashLight();

		if(!isControllable)
		{
			return;
		}

		player_AimControl.UpdateAim();
		
		// Grows by one per second up to 1 and is fed into the speedModifier curve in FixedUpdate.
		speedModifierIndex += Time.deltaTime;
		speedModifierIndex = Mathf.Clamp01(speedModifierIndex);

		//========================Player is NOT viewFixed
		if(!playerStatus.isViewFixed)
		{
			if(GM.IM.GetUse())
			{
				player_Interaction.HandleInteraction();
				SM.FSM.Fsm.Event("INTERACTION");
			}

			if(GM.IM.GetInventory())
			{
				SM.FSM.Fsm.Event("INVENTORY");
			}
			
			if(GM.IM.GetInfo())
			{
				player_ObjectTip.ResetTips();
			}
		}
		//========================Player is viewFixed
		else
		{
			// With the inventory open, either the inventory input or the use input closes it.
			if(GM.IM.GetInventory() && playerStatus.isInventory)
			{
				GM.ui_Control.Close();
			}
			if(GM.IM.GetUse() && playerStatus.isInventory)
			{
				GM.ui_Control.Close();
			}
		}
		
		if(playerStatus.isViewFixed)
		{
			// Drag input must be held throughout view-fixed mode outside the inventory. Letting
			// go, or having no Object-tagged target within 0.4 units, leaves the mode and restores
			// the normal sprite.
			if(!playerStatus.isInventory)
			{
				if(GM.IM.GetDrag())
				{
					if(playerStatus.currentInteractingObject.go != null
					  && playerStatus.currentInteractingObject.go.tag == "Object"
					  && playerStatus.currentInteractingObject.distanceToPlayer <= 0.4f)
					{
						playerStatus.currentDragObject = playerStatus.currentInteractingObject.go;
						playerStatus.isViewFixed = true;
						isSprite_Active = true;
					}
					else
					{
						playerStatus.isViewFixed = false;
						player_Wear.SetUpSprite(Player_Wear.Type.Normal);
					}
				}
				else
				{
					player_Wear.SetUpSprite(Player_Wear.Type.Normal);
					playerStatus.isViewFixed = false;
				}
			}
		}
		else
		{
			// Outside view-fixed mode any old drag object is cleared. Pressing drag near an Object
			// enters the mode with the fist sprite, and on the next frame the branch above assigns
			// currentDragObject.
			playerStatus.currentDragObject = null;
			if(GM.IM.GetDrag()
			  && playerStatus.currentInteractingObject.go != null
			  && playerStatus.currentInteractingObject.go.tag == "Object"
			  && playerStatus.currentInteractingObject.distanceToPlayer <= 0.4f)
			{
				isSprite_Active = true;
				player_Wear.SetUpSprite(Player_Wear.Type.FistAttack);
				playerStatus.isViewFixed = true;
			}
		}

		player_FX.SetFX_BreathColor();
	}
		
	void LateUpdate() 
	{
		player_Interaction.ScanForObjects();

		// With fists, the fist-attack sprite returns to normal once no fist attack clip is
		// playing, unless drag is held in view-fixed mode.
		if(playerStatus.currentWeapon.handType == Weapon.HandType.Fist)
		{
			if(!GM.IM.GetDrag())
			{
				if(!UpperBodyAnimation.IsPlaying("Upper_Melee_Fist_Attack01")
				   && !UpperBodyAnimation.IsPlaying("Upper_Melee_Fist_Attack02"))
				{
					player_Wear.SetUpSprite(Player_Wear.Type.Normal);
				}
			}
			else
			{
				if(!UpperBodyAnimation.IsPlaying("Upper_Melee_Fist_Attack01")
				   && !UpperBodyAnimation.IsPlaying("Upper_Melee_Fist_Attack02")
				   && !playerStatus.isViewFixed)
				{
					player_Wear.SetUpSprite(Player_Wear.Type.Normal);
				}
			}
		}
	}
	
	void FixedUpdate()
	{
		if(playerStatus.isPaused || !isControllable)
		{
			return;
		}

		//===========Aim to mouse - handle the upper body and head rotation
		if(!playerStatus.isViewFixed)
		{
			Vector3 targetPos = GM.IM.GetTargetPosition();
			// A zero result leaves the previous screen position in use.
			if(targetPos != Vector3.zero)
			{
				player_Interaction.screenMousePos = targetPos;
			}
			Vector3 aimPos = Camera.main.ScreenToWorldPoint(player_Interaction.screenMousePos);
			
			// The look target keeps FC's height, so the body turns only in the horizontal plane.
			idlePlayerLookAtTarget.position = new Vector3(aimPos.x,FC.transform.position.y,aimPos.z);
			spriteSmoothLookAt.target = idlePlayerLookAtTarget;
		}
		//===========
		
		Vector3 movementAxis = new Vector3();
		Vector3 directionVector = new Vector3();
		float adjustSpeed=1.0f;
		
		movementAxis = GM.IM.GetMovementAxis();
		// With the inventory open, any movement closes it and the step continues. Otherwise only
		// the idle animations play, and no attack or movement happens this step.
		if(playerStatus.isInventory)
		{
			if(movementAxis != Vector3.zero)
			{
				GM.ui_Control.Close();
			}
			else
			{
				HandleAnimationUpper(directionVector, adjustSpeed);
				HandleAnimationLower(directionVector, adjustSpeed);
				return;
			}
		}
		
		///=======Player action
		HandlePlayerAttack();
		
		///=======Quick
		if(GM.IM.GetQuick() && gameStats.stamina > 0f && gameStats.isFracture == false && movementAxis != Vector3.zero)
		{
			adjustSpeed*= 1.5f;
			gameStats.Handle_Stamina_Decrease(Time.deltaTime * 5);
			gameStats.Handle_Thirst_Decrease(Time.deltaTime * gameStats.thirst_max * 0.01f);
		}

		// Stamina is clamped to 50..100 and scaled to 0.5..1. Sprinting at 80 stamina with the
		// curve at 1 gives 1.5 * 0.8 = 1.2; at 20 stamina the factor is 0.5.
		adjustSpeed = adjustSpeed * speedModifier.Evaluate(speedModifierIndex) * Mathf.Clamp(gameStats.stamina, 50, 100) * 0.01f;

		if(gameStats.isFracture)
		{
			adjustSpeed *= 0.5f;
		}

		Player_Stats_Effect adrenalin = gameStats.GetEffect(Item.Effect.Adrenalin);
		if(adrenalin != null)
		{
			adjustSpeed = adjustSpeed * (1f + adrenalin.effectValue * 0.01f);
		}

		// Infection adds to speed instead of scaling it: 25 infection with 100 hp gives a rate of
		// 0.25, which adds 0.5, capped at +1.
		float infectionRate = gameStats.infection/gameStats.hp;
		adjustSpeed = adjustSpeed + Mathf.Clamp(infectionRate * 2, 0f, 1f);

		if(playerStatus.isViewFixed && playerStatus.currentDragObject != null)
		{
			isSprite_Active = true;
			if(movementAxis != Vector3.zero)
			{
				// Speed is divided by the dragged body's drag and multiplied by 10, so a drag of
				// 20 halves it.
				adjustSpeed = adjustSpeed / playerStatus.currentDragObject.rigidbody.drag * 10f;
				gameStats.Handle_Stamina_Decrease(Time.deltaTime * 5);
			}
		}
		///=======================
		
		oldPos = transform.position;

		float weightModifier = 1f;
		if(playerInfo.stats.weight > playerInfo.stats.weight_max)
		{
			// Each unit over the weight limit removes 10% of speed, with a floor of 10%: 3 over
			// gives 0.7, and 12 over gives 0.1.
			weightModifier = 1 -((playerInfo.stats.weight - playerInfo.stats.weight_max) * 0.1f);
			weightModifier = Mathf.Clamp(weightModifier, 0.1f, 1f);
		}

		//=========Simple & Direct movement - Less responding when changing direction
		Vector3 needTranslate = movementAxis * Time.deltaTime * defaultSpeed * adjustSpeed * weightModifier;
		Vector3 nextPos = transform.position + needTranslate;
		transform.Translate(needTranslate);

		// The final position is the nearest point on the active graph to the world-space target,
		// compared on X and Z only, so the player stays on the graph.
		NNConstraint nc = NNConstraint.Default;
		nc.distanceXZ = true;
		
		NNInfo nnInfo = AstarPath.active.GetNearest(nextPos, nc);
		Vector3 nextValidPos = nnInfo.clampedPosition;
		transform.position = nextValidPos;
		//=========

		directionVector = oldPos - transform.position;
		
		float moveX = directionVector.x;
		float moveY = directionVector.z;

		if(moveX>-0.001f && moveX<0.001f)
		{
			moveX = 0f;
		}
		if(moveY>-0.001f && moveY<0.001f)
		{
			moveY = 0f;
		}

		directionVector = new Vector3(moveX, 0f, moveY);

		if(playerStatus.isViewFixed && playerStatus.currentDragObject != null)
		{
			// Negating the vector gives the dragged object the same world-space move as the
			// player.
			playerStatus.currentDragObject.transform.Translate(-directionVector, Space.World);
		}
		
		// Animation speed now carries the weight slowdown, which the movement above applied
		// separately.
		adjustSpeed = adjustSpeed * weightModifier;
		HandleAnimationUpper(directionVector, adjustSpeed);
		HandleAnimationLower(directionVector, adjustSpeed);
		oldPos = transform.position;
	}
	
	/// <summary>
	/// A positive crossFadeSpeed blends into the standing clip. Zero or less stops all clips,
	/// rewinds and samples it, so the pose applies immediately.
	/// </summary>
	public void ForceHandleAnimationUpper(float crossFadeSpeed)
	{
		string aniName = GetAnimationName(Vector3.zero);
		UpperBodyAnimation[aniName].speed = 1f;
		
		if(crossFadeSpeed > 0f)
		{
			UpperBodyAnimation.CrossFade(aniName, crossFadeSpeed, PlayMode.StopAll);
		}
		else
		{
			UpperBodyAnimation.Stop();
			UpperBodyAnimation[aniName].time = 0f;
			UpperBodyAnimation.Play(aniName);
			UpperBodyAnimation.Sample();
		}
	}

	public void HandlePlayerAttack()
	{
		if(GM.IM.GetAttack())
		{
			// Attacks are ignored next to a wall or while the UI reports use.
			if(playerStatus.isCloseToWall || StageManager.UI_control.IsUse())
			{
				return;
			}

			float saveSpeed = defaultSpeed;
			
			// An attack starts only when FC is enabled, its interval counter has run out and, for
			// melee weapons, stamina is above 10.
			if(FC.enabled && FC.fireIntervalCounter <= 0f
			   && (playerStatus.currentWeapon.isMeleeWeapon() == false || gameStats.stamina > 10f))
			{
				playerStatus.isAttack = true;
				GM.ui_Control.Lock_Weapon();
				
				if(playerStatus.currentWeapon.isMeleeWeapon() == false)
				{
					FireAmmo();
					surroundingLightRangeObjectTween.Stop();
					surroundingLightRangeObjectTween.Play();
					FC.fireIntervalCounter = FC.interval;
					
					UpperBodyAnimation.Stop();
					switch(playerStatus.currentWeapon.handType)
					{
					case Weapon.HandType.Handgun:
						UpperBodyAnimation.CrossFade("Upper_Handgun_Fire",0.03f);
						break;
					case Weapon.HandType.Rifle:
						UpperBodyAnimation.CrossFade("Upper_Rifle_Fire",0.03f);
						break;
					}
					MasterAudio.PlaySound(playerStatus.currentWeapon.fireSound);
				}
				else
				{
					FC.fireIntervalCounter = FC.interval;
					UpperBodyAnimation.Stop();
					string aniName;
					if(playerStatus.currentWeapon.handType == Weapon.HandType.Fist)
					{
						player_Wear.SetUpSprite(Player_Wear.Type.FistAttack);
						// Integer Random.Range excludes its maximum, so this picks Attack01 or
						// Attack02.
						aniName = "Upper_Melee_Fist_Attack0" + UnityEngine.Random.Range(1,3).ToString();
					}
					else
					{
						Debug.Log("Melee attack!");
						player_Wear.SetUpSprite(Player_Wear.Type.Normal);
						aniName = "Upper_Melee_OneHand_Attack0" + UnityEngine.Random.Range(1,3).ToString();
					}
					// FC stays disabled until HandleMeleeAttackComplete, which blocks new attacks
					// during the swing. The hit itself comes from the animation event that calls
					// HandleMeleeAttack.
					FC.enabled = false;
					if(gameStats.isFracture)
					{
						UpperBodyAnimation[aniName].speed = 0.5f;
					}
					else
					{
						UpperBodyAnimation[aniName].speed = 1f;
					}

					// Adrenalin replaces the fracture slowdown: an effect value of 20 plays the
					// swing at 1.2 speed even with a fracture.
					Player_Stats_Effect adrenalin = gameStats.GetEffect(Item.Effect.Adrenalin);
					if(adrenalin != null)
					{
						UpperBodyAnimation[aniName].speed = 1f + adrenalin.effectValue * 0.01f;
					}

					UpperBodyAnimation.CrossFade(aniName,0.05f);
					MasterAudio.PlaySound(playerStatus.currentWeapon.fireSound);
				}
			}

			defaultSpeed = saveSpeed;
		}
	}
	
	private void FireAmmo()
	{
		if(playerStatus.currentWeapon.isMeleeWeapon())
		{
			playerStatus.currentWeapon.Handle_Fire(TC.transform.position, TC.transform.position + TC.transform.forward, TC.transform);
		}
		else
		{
			if(!playerStatus.currentWeapon.isInstantDamage)
			{
				playerStatus.currentWeapon.Handle_Fire(playerStatus.currentWeapon.fxEmission.position,
				                                       playerStatus.currentWeapon.fxEmission.position + playerStatus.currentWeapon.fxEmission.up,
				                                       playerStatus.currentWeapon.fxEmission);
			}
			else
			{
				// Instant-damage weapons start from FC's emitter but aim along the weapon's own
				// emission axis.
				playerStatus.currentWeapon.Handle_Fire(FC.emitter.position,
				                                       playerStatus.currentWeapon.fxEmission.position + playerStatus.currentWeapon.fxEmission.up,
				                                       playerStatus.currentWeapon.fxEmission);
			}
			
			// Ranged attacks release the attack lock at once; melee releases it in
			// HandleMeleeAttackComplete.
			playerStatus.isAttack = false;
			GM.ui_Control.Unlock_Weapon();
		}
		
		if(playerStatus.currentWeapon.isMeleeWeapon() == false)
		{
			// Ammo drops by the energy cost and is written back to weapon slot 0. FC is disabled
			// once the rest cannot pay for another shot, e.g. 5 left with a cost of 10.
			BB_Ammo -= playerStatus.currentWeapon.energyCost;
			playerInfo.playerWeaponInventory.itemContainer[0].value = BB_Ammo;
			if(BB_Ammo < playerStatus.currentWeapon.energyCost)
			{
				FC.enabled = false;
			}
			StageManager.UI_control.Update_AmmoStats();
		}
	}

	public void HandleMeleeAttack()
	{
		FireAmmo();
		// Each melee hit costs 5 stamina and 1% of max thirst.
		gameStats.Handle_Stamina_Decrease(5f);
		gameStats.Handle_Thirst_Decrease(gameStats.thirst_max * 0.01f);
	}
	
	public void HandleMeleeAttackComplete()
	{
		player_Wear.SetUpSprite(Player_Wear.Type.Normal);
		playerStatus.isAttack = false;
		FC.enabled = true;
		
		GM.ui_Control.Unlock_Weapon();
		UpperBodyAnimation.Stop();
	}
	
	public void HandleWalkSound()
	{
		player_Sound.Play_Walk();
	}

	public override void HandleDeath ()
	{
		base.HandleDeath();
		DisablePlayer();
		GM.ui_Control.Close();
	}
	
	public void DisablePlayer()
	{
		// Stops chat and coroutines, disables FC, TC and sound, then deactivates the player
		// object.
		sylelixChat.StopChatMessage();
		StopAllCoroutines();
		FC.enabled = false;
		TC.enabled = false;
		player_Sound.enabled = false;

		gameObject.SetActive(false);
	}
}
