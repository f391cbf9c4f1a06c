/*
 * Plays the player through a new game's first level or a hub, with input set on the active
 * InControl device and on Input. It covers the upper-body pose, walking and sprinting, the faced
 * object and what the keys do to it, gun fire, melee, reloads, the flashlight, suits, the survival
 * stats and a throw. Level fills the shared boot, player, stats and status fields and must run
 * before any of them is read; Dispose clears the statics a test changes. Gear and Weapon put an
 * item into a gear slot and use it, as dropping it there would.
 */
using System;
using System.Linq;
using AIBehavior;
using InControl;
using PathologicalGames;
using UnityEngine;
using Xunit;
using Hand = Velvelin.Weapon.HandType;

// The player in the first level of a new game (or a hub), driven by the pad and the mouse as the desktop reads them.
public class PlayerTests : EngineTest
{
	/// <summary>
	/// Each step stands for one frame at 30 fps.
	/// </summary>
	const float Frame = 1f / 30f;
	BootScene boot;
	Sylelix_Normal_Movement player;
	GameStats stats;
	PlayerStatus status;
	static InputDevice Pad { get { return InputManager.ActiveDevice; } }

	// The first level, or a hub reached by metro (TravelTests.AtStation).
	void Level(int hub = 0)
	{
		boot = hub == 0 ? BootTests.StartSlot(0) : TravelTests.AtStation(0, hub);
		player = boot.Player;
		stats = boot.PlayerInfo.stats;
		status = boot.PlayerInfo.playerStatus;
		// Cleared after the load, so sound counts start from the test's own actions.
		MasterAudio.ClearRecords();
	}

	public override void Dispose()
	{
		// Static values outlive the test object, so they are reset here for the next test.
		GameManager.currentTemperatureLevel = 0f;
		InputManager.SetActiveDevice(null);
		base.Dispose();
	}

	// Points the mouse at a place on the screen (0..1 each way; the top is +z) and lets the player turn.
	void Aim(float x, float y)
	{
		Input.mousePosition = new Vector3(Screen.width * x, Screen.height * y, 0f);
		// One second of frames gives the smooth turn time to settle on the new aim.
		Engine.Run(1f, Frame);
	}

	/// <summary>
	/// One frame down and one frame up, so both the press and the release are seen.
	/// </summary>
	static void Press(InputControl control)
	{
		control.SetPressed(true);
		Engine.Step(Frame);
		control.SetPressed(false);
		Engine.Step(Frame);
	}

	// Puts an item in the first slot of a gear panel's inventory and uses the slot, as a drop on it does.
	static ItemCtrl Gear(Action<Inventory> refresh, Component panel, Inventory inventory, string path, int count, float value = 0f)
	{
		inventory.itemContainer[0].Init(path, count);
		inventory.itemContainer[0].value = value;
		// The panel is refreshed from the inventory before its slot is read, so the slot shows the
		// new item.
		refresh(inventory);
		ItemCtrl slot = panel.GetComponentInChildren<ItemCtrl>();
		slot.UseItem();
		return slot;
	}

	/// <summary>
	/// Fills the weapon slot; value is the weapon's charge or durability.
	/// </summary>
	ItemCtrl Weapon(string path, float value) { return Gear(boot.UI.weaponInvCtrl.Init, boot.UI.weaponInvCtrl, boot.PlayerInfo.playerWeaponInventory, path, 1, value); }

	// A body with a box collider on a layer, left inactive until the caller has set it up.
	static T Body<T>(string layer, Vector3 at, Vector3 size) where T : Component
	{
		var go = new GameObject(typeof(T).Name) { layer = LayerMask.NameToLayer(layer) };
		// The object stays inactive so the caller can set the component's fields before it wakes.
		go.SetActive(false);
		go.transform.position = at;
		go.AddComponent<BoxCollider>().size = size;
		return go.AddComponent<T>();
	}

	[Fact]
	public void UpperBodyTakesTheDragTheWeaponOrTheWalkPose()
	{
		var player = Add<UnitMovement_Player>("Player");
		player.playerStatus = player.gameObject.AddComponent<PlayerStatus>();
		var weapon = player.playerStatus.currentWeapon = player.gameObject.AddComponent<Velvelin.Weapon>();
		var upper = player.UpperBodyAnimation = player.gameObject.AddComponent<Animation>();
		// Sets the hand type, runs the upper-body handler at speed 0.5 and returns the clip that
		// plays.
		string Pose(Hand hand, Vector3 move)
		{
			weapon.handType = hand;
			player.HandleAnimationUpper(move, 0.5f);
			return upper.playing;
		}
		Assert.Equal("Upper_Idle_Normal", Pose(Hand.Fist, Vector3.zero));
		Assert.Equal("Upper_Idle_Walk", Pose(Hand.Fist, Vector3.forward));
		// The walk clip takes the speed passed in.
		Assert.Equal(0.5f, upper["Upper_Idle_Walk"].speed);
		Assert.Equal("Upper_Handgun_Normal", Pose(Hand.Handgun, Vector3.forward));
		Assert.Equal("Upper_Rifle_Normal", Pose(Hand.Biggun, Vector3.zero));
		// A two-hand melee weapon still gets the one-hand pose, at speed 1.
		Assert.Equal("Upper_Melee_OneHand_Normal", Pose(Hand.Melee_TwoHand, Vector3.zero));
		Assert.Equal(1f, upper["Upper_Melee_OneHand_Normal"].speed);
		// A dragged object outranks the weapon and the walk.
		player.playerStatus.currentDragObject = new GameObject("Crate");
		Assert.Equal("Upper_Drag", Pose(Hand.Handgun, Vector3.forward));
	}

	[Fact]
	public void StickWalksWithStepsHeardSprintsAndIsSlowedByFractureAndWeightOnTheNavGraphAndTheAimFollowsTheMouse()
	{
		Level();
		// The mouse at the right edge halfway up puts the look target to the +x side, at the
		// player's z.
		Aim(1f, 0.5f);
		Assert.Equal(player.transform.position.z, player.idlePlayerLookAtTarget.position.z, 2);
		Assert.True(player.idlePlayerLookAtTarget.position.x > player.transform.position.x + 1f);
		Assert.Equal(1f, player.spriteSmoothLookAt.transform.forward.x, 2);

		float Walk()
		{
			float x = player.transform.position.x;
			Engine.Run(1f, Frame);
			return player.transform.position.x - x;
		}
		// A full stick to the right walks 2 units a second.
		Pad.LeftStickX.SetValue(1f);
		Assert.Equal(2f, Walk(), 2);
		// The walk clip's steps are heard.
		Assert.Equal(3, MasterAudio.playedSounds.Count(s => s == "Player_walk_Foot step"));
		// Holding Quick sprints at 3 a second and uses stamina.
		Input.SetButton("Quick", true);
		Assert.Equal(3f, Walk(), 1);
		Assert.True(stats.stamina < 99f);
		Input.SetButton("Quick", false);
		// Five over the weight limit slows the walk to 1 a second.
		stats.weight = stats.weight_max + 5f;
		Assert.Equal(1f, Walk(), 1);
		stats.weight = 0f;
		// A fracture halves the speed and caps stamina at 50, which halves it again.
		stats.isFracture = true;
		Assert.Equal(0.5f, Walk(), 1);
		stats.isFracture = false;
		// Full stamina again, so the last walk runs at the normal speed.
		stats.maxStamina = stats.stamina = 100f;
		Engine.Run(5f, Frame);
		// After five more seconds the expected x is 10: the walk stays on the nav graph.
		Assert.Equal(10f, player.transform.position.x, 2);
	}

	[Fact]
	public void FacedObjectShowsOnTheCursorAndUseInventoryScanAndDragActOnIt()
	{
		Level(2);
		// The mouse at the top turns the player towards +z, where the door is placed.
		Aim(0.5f, 1f);
		Vector3 at = player.transform.position;
		Door door = Body<Door>("Door", at + new Vector3(0f, 0f, 0.5f), new Vector3(1f, 1f, 0.2f));
		door.isLocked = true;
		door.gameObject.SetActive(true);
		// Two frames let the faced object be found and the cursor show its icon and text.
		Engine.Run(2 * Frame, Frame);
		Assert.Same(door.gameObject, status.currentInteractingObject.go);
		UI_Cursor cursor = boot.UI.ui_Cursor;
		Assert.Equal("cursor_action_lock", cursor.objectIconPrimary.spriteName);
		Assert.Equal("Locked, can't open by key pass", cursor.objectInfoLabel.text);

		door.isLocked = false;
		// Unlocked, so the use key (Action1) opens it.
		Press(Pad.Action1);
		Assert.True(door.isOpen);
		// The inventory key opens the inventory through the stage graph, and closes it again; the
		// slot clicked in it is no longer hovered once it is hidden.
		Press(Pad.Action4);
		Assert.True(boot.UI.invCtrl.gameObject.activeSelf && status.isInventory);
		Assert.True(UICamera.Click(boot.UI.invCtrl.GetComponentInChildren<InventoryItemCtrl>().gameObject));
		Press(Pad.Action4);
		// After the second press the window is hidden and nothing counts as in use.
		Assert.False(boot.UI.invCtrl.gameObject.activeSelf || status.isInventory || boot.UI.IsUse());

		// Q scans for the object tips around.
		ObjectTip tip = Body<ObjectTip>("Container", at + new Vector3(1.5f, 0f, 0f), Vector3.one);
		tip.gameObject.SetActive(true);
		// Q is held for half a second of frames.
		Input.SetKey(KeyCode.Q, true);
		Engine.Run(0.5f, Frame);
		Assert.True(tip.isActive && player.player_ObjectTip.objectTips.Contains(tip));
		// Its light is lit while the scan plays.
		dfTweenGroup scan = player.player_ObjectTip.scanTween;
		Assert.True(scan.IsPlaying && scan.GetComponent<PointLight2D>().colorVolumetric.a > 0.5f);

		// Holding Drag at Norvik's table right in front pushes it along with the player.
		UnityEngine.Object.Destroy(door.gameObject);
		GameObject table = GameObject.Find("Table");
		// 0.8 units in front of the table along -z, so it is faced at close range.
		player.transform.position = at = table.transform.position - new Vector3(0f, 0f, 0.8f);
		// Action3 held for three frames grabs the table.
		Pad.Action3.SetPressed(true);
		Engine.Run(3 * Frame, Frame);
		Assert.Same(table, status.currentDragObject);
		Pad.LeftStickX.SetValue(1f);
		Engine.Run(1f, Frame);
		// One second at 2 a second moves the player 2 along x, and the table keeps the player's x.
		Assert.Equal(at.x + 2f, player.transform.position.x, 1);
		Assert.Equal(player.transform.position.x, table.transform.position.x, 3);
	}

	[Fact]
	public void HoldingAttackWithAGunFiresAtItsIntervalPaysItsChargeAndHitsWhatIsInRange()
	{
		Level();
		Aim(0.5f, 1f);
		// The new game's stun gun, equipped from the inventory with the charge it starts with.
		Press(Pad.Action4);
		// A double click on the first equipment slot equips the stun gun before the window is
		// closed again.
		UICamera.DoubleClick(boot.UI.invCtrl.transform.Find("TabView/Page0").GetComponentInChildren<InventoryItemCtrl>().gameObject);
		Press(Pad.Action4);
		// The near door is 3 ahead; the far one is 9 ahead, beyond the gun's 7.5 range.
		Door near = Body<Door>("Door", player.transform.position + new Vector3(0f, 0f, 3f), Vector3.one);
		Door far = Body<Door>("Door", player.transform.position + new Vector3(0.3f, 0f, 9f), Vector3.one);
		near.gameObject.SetActive(true);
		far.gameObject.SetActive(true);
		// Half a second lets the aim settle on +z before firing.
		Engine.Run(0.5f, Frame);
		Input.SetButton("Attack", true);
		Engine.Step(Frame);
		// Each shot pays 10 of the charge and hits what is in range.
		float hp = near.HP;
		Assert.Equal(10, player.BB_Ammo);
		Assert.True(hp < 100f);
		// 0.43 s after the first shot nothing more has fired: the interval is longer.
		Engine.Run(0.4f, Frame);
		Assert.Equal((10, hp), (player.BB_Ammo, near.HP));
		// By 0.63 s the second shot has fired and used the last 10 of the charge.
		Engine.Run(0.2f, Frame);
		Assert.Equal(0, player.BB_Ammo);
		Assert.True(near.HP < hp);
		hp = near.HP;
		// With no charge left, two more seconds of holding fire do nothing, and the far door was
		// never hit.
		Engine.Run(2f, Frame);
		Assert.Equal((hp, 100f), (near.HP, far.HP));
		Assert.Equal("0", boot.UI.weaponInvCtrl.transform.Find("AmmoInfo/CurAmmo").GetComponent<UILabel>().text);
		// Two shots were heard, no more.
		Assert.Equal(2, MasterAudio.playedSounds.Count(s => s == "StunGun_Fire"));
	}

	// A spitter at a place, facing +z.
	static SpitterWalker_Normal_AI Spitter(Vector3 at)
	{
		var ai = Body<SpitterWalker_Normal_AI>("Biomass", at, Vector3.one);
		ai.gameObject.AddComponent<AIBehaviors>();
		// The two states the AI expects, gathered by the FindObjectsOfType call below; any other
		// StateSkeleton in the scene would be gathered too.
		foreach (string name in new[] { "Idle", "Followonattacked" })
			new GameObject(name).AddComponent<StateSkeleton>().name = name;
		ai.GetComponent<AIBehaviors>().states = UnityEngine.Object.FindObjectsOfType<StateSkeleton>();
		ai.weapon = ai.gameObject.AddComponent<Velvelin.Weapon>();
		// The weapon and sprite base are set before activation, so the AI wakes with them.
		ai.spriteBase = ai.gameObject;
		ai.gameObject.SetActive(true);
		return ai;
	}

	[Fact]
	public void MeleeSwingLandsAtItsClipsEventCostsStaminaIsCriticalFromBehindAndFreesTheWeaponAtItsEnd()
	{
		Level();
		Aim(0.5f, 1f);
		ItemCtrl pipe = Weapon("Weapon/Pipe", 100f);
		// A pool for the critical-hit effect, so a hit from behind has something to spawn.
		PoolManager.Pools["Fx"].CreatePrefabPool(new PrefabPool(Engine.MakePrefab(new GameObject("CriticalHit_FX")).transform));
		// 0.8 ahead of the player and facing +z, so its back is to the player.
		SpitterWalker_Normal_AI spitter = Spitter(player.transform.position + new Vector3(0f, 0f, 0.8f));
		AIBehaviors fsm = spitter.GetComponent<AIBehaviors>();
		// One frame of Attack, then true if either attack clip has started.
		bool Swing()
		{
			Input.SetButton("Attack", true);
			Engine.Step(Frame);
			Input.SetButton("Attack", false);
			return new[] { "01", "02" }.Any(n => player.UpperBodyAnimation.IsPlaying("Upper_Melee_OneHand_Attack" + n));
		}
		Assert.True(Swing());
		Assert.Equal(100f, fsm.health);
		float stamina = stats.stamina;
		// Still no damage after 0.1 s: the hit waits for the clip's event.
		Engine.Run(0.1f, Frame);
		Assert.Equal(100f, fsm.health);
		Engine.Run(0.1f, Frame);
		// By 0.2 s the hit from behind has taken 20, and the swing has cost more than 4 stamina.
		Assert.Equal(80f, fsm.health);
		Assert.True(stats.stamina < stamina - 4f);
		// The facing control stays off while the swing plays, and comes back with the weapon free
		// at its end.
		Assert.False(player.FC.enabled);
		Engine.Run(0.1f, Frame);
		Assert.True(player.FC.enabled && !status.isAttack);

		// Turned round to face the player, so this hit is not from behind and takes only 10.
		spitter.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
		// 0.6 s lets the previous swing end first.
		Engine.Run(0.6f, Frame);
		Assert.True(Swing());
		Engine.Run(0.3f, Frame);
		Assert.Equal(70f, fsm.health);
		Engine.Run(0.6f, Frame);
		// Too tired to swing: nothing is left locked.
		stats.stamina = 10f;
		Assert.False(Swing());
		// The swing that failed leaves neither the attack state nor the pipe's slot locked.
		Assert.False(status.isAttack || pipe.isLock);
	}

	[Fact]
	public void BatteryOfTheGunsTypeReloadsAfterTheReloadTimeAnotherDoesNothingAndCancelStopsIt()
	{
		// Two stun batteries and laser ones from the first level's cabinet, used from the inventory's slots
		// as its double-click uses them.
		UnityEngine.Random.InitState(1);
		// Seeded before the level loads, so the cabinet holds the batteries named.
		Level();
		WorldTests.Loot(boot, "Cabinet", "Stun battery", "Stun battery", "Laser battery");
		// The pistol starts with a charge of 5.
		Weapon("Weapon/Stun Pistol", 5f);
		boot.UI.ShowInventory();
		ItemCtrl Slot(string title) { return boot.UI.invCtrl.GetComponentsInChildren<InventoryItemCtrl>().First(s => s.title == title); }
		ItemCtrl stun = Slot("Stun battery"), laser = Slot("Laser battery");
		int lasers = laser.itemInfo.count;
		// A battery of another type neither loads the gun nor is used up.
		laser.UseItem();
		Engine.Run(1.5f, Frame);
		Assert.Equal((5, lasers), (player.BB_Ammo, laser.itemInfo.count));

		stun.UseItem();
		Assert.True(status.currentWeapon.isReloading);
		// At 0.9 s the reload is still under way and its chat line shows.
		Engine.Run(0.9f, Frame);
		Assert.Contains(boot.UI.playerChat.chatLables, l => l.text == "Reloading");
		Assert.Equal(5, player.BB_Ammo);
		// By 1.1 s the battery's 20 has been added, 5 + 20 = 25, and one battery is left.
		Engine.Run(0.2f, Frame);
		Assert.Equal((25, 1, false), (player.BB_Ammo, stun.itemInfo.count, status.currentWeapon.isReloading));
		// The charge is also written back to the weapon slot's value.
		Assert.Equal(25f, boot.PlayerInfo.playerWeaponInventory.itemContainer[0].value);

		// Departing by metro cancels a reload under way.
		stun.UseItem();
		Engine.Run(0.5f, Frame);
		// Cancelled halfway: no charge is added and no battery is taken.
		player.player_Weapon.Cancel_Reload();
		Engine.Run(1f, Frame);
		Assert.Equal((25, 1, false), (player.BB_Ammo, stun.itemInfo.count, stun.isLock));

		// Five more picked up fill a second stack; used while the first reloads, it is left usable.
		boot.UI.MoveToInventory("Ammo/Stun Battery", 5);
		boot.UI.ShowInventory();
		// Last picks the new stack, not the first one.
		ItemCtrl more = boot.UI.invCtrl.GetComponentsInChildren<InventoryItemCtrl>().Last(s => s.title == "Stun battery");
		Assert.NotSame(stun, more);
		stun.UseItem();
		Engine.Run(0.5f, Frame);
		more.UseItem();
		Engine.Run(1f, Frame);
		// The expected charge is 30, and neither stack is left locked.
		Assert.Equal((30, false, false), (player.BB_Ammo, stun.isLock, more.isLock));
	}

	[Fact]
	public void FlashlightLightsTogglesDrainsByItsCurveGoesOutEmptyAndIsReplacedFromTheStack()
	{
		Level();
		ItemContainer slot = boot.PlayerInfo.playerFlashInventory.itemContainer[0];
		// Two flashlights with a charge of 30; using the slot turns the light on.
		Gear(boot.UI.flashInvCtrl.Init, boot.UI.flashInvCtrl, boot.PlayerInfo.playerFlashInventory, "FlashLight/Flashlight", 2, 30f);
		Player_Flash flash = player.player_Flash;
		GameObject light = flash.lightRangeObject;
		LightObject lightObject = light.GetComponent<LightObject>();
		Assert.True(stats.isFlashLightOn && light.activeSelf);
		Engine.Run(1f, Frame);
		// One second drains 0.4.
		Assert.Equal(29.6f, slot.value, 2);
		Assert.Equal(player.transform.position, light.transform.position);
		// The intensity follows the curve at charge/60: 30/60 = 0.5 here.
		Assert.Equal(lightObject.flashLightModifier.Evaluate(slot.value / 60f), lightObject.spotLight0.intensity, 2);

		// The right stick button turns the light off, and no charge is drained while it is off.
		Press(Pad.RightStickButton);
		Assert.False(stats.isFlashLightOn || light.activeSelf);
		Engine.Run(1f, Frame);
		Assert.Equal(29.6f, slot.value, 1);
		Press(Pad.RightStickButton);
		Assert.True(light.activeSelf);

		// 0.2 runs out within the second: the light goes out and the next flashlight comes from
		// the stack at a full 60.
		slot.value = 0.2f;
		Engine.Run(1f, Frame);
		Assert.False(stats.isFlashLightOn || light.activeSelf);
		Assert.Equal((1, 60f), (slot.count, slot.value));
		// On again, and the last one runs out too: the count drops to 0 and the light object is
		// destroyed.
		Press(Pad.RightStickButton);
		slot.value = 0.2f;
		Engine.Run(1f, Frame);
		Assert.Equal(0, slot.count);
		Assert.True(light == null);
	}

	[Fact]
	public void WearingASuitChangesThePlayersSprites()
	{
		Level();
		Player_SpriteManager sprites = player.player_Wear.spriteManager;
		Assert.Equal(("Sylelix_Jumpsuit_body", "Sylelix_normal_hand_walk_R"), (sprites.body.spriteName, sprites.R_hand.spriteName));
		// The suit changes both the body and the hand sprites.
		Gear(boot.UI.wearInvCtrl.Init, boot.UI.wearInvCtrl, boot.PlayerInfo.playerWearableInventory, "Wearable/MPOSFS Suit", 1);
		Assert.Equal(("Sylelix_MPOSFS_body", "Sylelix_black_hand_walk_R"), (sprites.body.spriteName, sprites.R_hand.spriteName));
	}

	[Fact]
	public void SurvivalStatsTickTheHudAndEffectsFollowThemAndHitsLowerHpToGameOver()
	{
		Level();
		stats.bleeding = 0.5f;
		stats.isInfection = true;
		stats.infection = 10f;
		stats.stamina = 40f;
		stats.thirst = stats.thirst_max / 2f;
		// With the helper at 0 the temperature falls with the scene's 0.25 alone.
		stats.temperature_helper = 0f;
		UnityEngine.Object.FindObjectOfType<SceneInformation>().temperature = 0.25f;
		float thirst = stats.thirst, hunger = stats.hunger;
		Engine.Run(2f, Frame);
		Assert.Equal(thirst - 2f, stats.thirst, 1);
		Assert.Equal(hunger - 2f, stats.hunger, 1);
		// Bleeding 0.5 a second over 2 s takes 100 down to 99.
		Assert.Equal(99f, stats.hp, 1);
		// Infection rises 0.1 a second: 10 becomes 10.2.
		Assert.Equal(10.2f, stats.infection, 1);
		Assert.Equal(36.5f - 2f * 0.25f * 0.15f, stats.temperature, 1);
		Assert.True(stats.stamina > 45f);
		UI_HP_StaminaControl gauges = boot.UI.ui_HP_StaminaControl;
		// The HP bar maps 0..1 onto 0.56766..1: 0.99 gives 0.99432.
		Assert.Equal(0.99f * 0.43234f + 0.56766f, gauges.Hp_Bar.fillAmount, 3);
		Assert.Equal(("condition_infection_icon", stats.temperature.ToString("F")), (gauges.Hp_Icon.spriteName, gauges.Temperature.text));
		Assert.Equal(0.625f, boot.UI.ui_EffectControl.Thirst_Gauge.fillAmount, 2);
		Player_FX fx = player.player_FX;
		Assert.True(fx.FX_Bleeding.gameObject.activeSelf && fx.FX_Infected.gameObject.activeSelf);
		// Bleeding shows at an emission rate of 3, and the breath at half alpha.
		Assert.Equal((3f, 0.5f), (fx.FX_Bleeding.emissionRate, fx.FX_Breath.startColor.a));
		Assert.Equal(player.player_Sound.staminaVolumeCurve.Evaluate(stats.stamina / 100f), MasterAudio.groupVolumes["Player_stamina_short"]);
		// With timeTick at 20, the next frame shows the thirst warning.
		boot.UI.ui_EffectControl.timeTick = 20f;
		Engine.Step(Frame);
		Assert.Equal("Thirsty!", boot.UI.ui_EffectControl.warningLabel.text);

		// An enemy's shot.
		var ammo = new GameObject("Spit", typeof(DamageBase));
		var spit = Add<Velvelin.Weapon>("Spitter");
		spit.range = 3f;
		spit.ammoPrefab = Engine.MakePrefab(ammo).transform;
		spit.targetLayers = LayerMask.GetMask("Player");
		spit.damageList.Add(new Damage { damageMinValue = 20f, damageMaxValue = 20f });
		// The physical shield of 50 halves the 20 of damage to 10.
		stats.shield_Physical = 50f;
		// Fired from 2 units to the player's right at the player.
		void Shoot() { spit.Handle_Fire(player.transform.position + Vector3.right * 2f, player.transform.position, spit.transform); }
		float hp = stats.hp;
		Shoot();
		Assert.Equal(hp - 10f, stats.hp, 2);
		Assert.Contains("Player_Damaged_0", MasterAudio.playedSounds);
		// 500 is more than the HP left; one frame later the game is over and the player is hidden.
		spit.damageList[0].damageMinValue = spit.damageList[0].damageMaxValue = 500f;
		Shoot();
		Engine.Step(Frame);
		Assert.True(status.isGameOver && boot.UI.GameOver.activeSelf);
		Assert.False(player.gameObject.activeSelf);
	}

	[Fact]
	public void ThrownObjectLeavesWithForceTheWayThePlayerAimsAndIsGoneFiveSecondsLater()
	{
		Level();
		Aim(1f, 0.5f);
		// Nothing in the scripts starts a throw; a throw button or graph action would call this.
		player.player_Throw.Throw();
		ThrowBase thrown = UnityEngine.Object.FindObjectOfType<ThrowBase>();
		// Aimed right, the throw leaves at 3 along x and none along z.
		Assert.Equal(3f, thrown.rigidbody.velocity.x, 2);
		Assert.Equal(0f, thrown.rigidbody.velocity.z, 2);
		// At 4.9 s it is still there, more than 10 past the player.
		Engine.Run(4.9f, Frame);
		Assert.True(thrown.transform.position.x > player.transform.position.x + 10f);
		Engine.Run(0.2f, Frame);
		// By 5.1 s it has been destroyed, so Unity's null check is true.
		Assert.True(thrown == null);
	}
}
