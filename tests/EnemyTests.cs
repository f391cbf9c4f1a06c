/*
 * Enemy movement, state changes, damage and death, all driven through the AIBehaviors state
 * machine. The first test moves a bare walker with MoveAgent. The others place or find a spitter
 * in a booted level and steer it by moving the player, firing WorldTests guns at it and stepping
 * frames. They watch currentState.name, health, pooled effects and the save file.
 * Random.InitState(5) fixes the random sequence where wandering or attacks depend on it.
 */
using System.Collections.Generic;
using AIBehavior;
using PathologicalGames;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : EngineTest
{
	[Fact]
	public void StateMachineMoveWalksTheUnitThereFacingItsWayThenStops()
	{
		var unit = new GameObject("Walker", typeof(AIBehaviors), typeof(AIPathSimple), typeof(AstarCharacterController));
		unit.transform.rotation = Quaternion.Euler(0, 90, 0);
		unit.GetComponent<AstarCharacterController>().attackMovementBoost = 0.5f;
		var path = unit.GetComponent<AIPathSimple>();
		// The target is z 4 at speed 2 with a turn rate of 450. The unit starts facing +x.
		unit.GetComponent<AIBehaviors>().MoveAgent(new Vector3(0, 0, 4), 2f, 450f);
		// It turns from facing +x toward +z the short way.
		Engine.Run(0.2f, 0.1f);
		// After 0.2 s it faces between +x and +z, so it has turned the short way.
		Assert.True(unit.transform.forward.x > -0.01f && unit.transform.forward.z > -0.01f);
		Engine.Run(0.8f, 0.1f);
		float z = unit.transform.position.z;
		Engine.Run(1f, 0.1f);
		// With speed 2 and the 0.5 boost set, the test expects 1 unit per second along +z.
		Assert.Equal(1f, unit.transform.position.z - z, 2);
		Assert.Equal(1f, path.currentDirection.z, 2);
		Assert.Equal(1f, unit.transform.forward.z, 2);
		Engine.Run(3f, 0.1f);
		// By 5 s in total it sits at z 4, and currentDirection is cleared to zero.
		Assert.Equal(4f, unit.transform.position.z, 2);
		Assert.Equal(Vector3.zero, path.currentDirection);
	}

	[Fact]
	public void EnemyWandersOnTheGraphChasesThePlayerInSightAndStaysStunnedForTheStunTime()
	{
		Random.InitState(5);
		BootScene boot = WorldTests.Level();
		var fsm = WorldTests.Place(WorldTests.Spitter, new Vector3(6, 0, 6)).GetComponent<AIBehaviors>();
		var states = new HashSet<string>();
		var spots = new HashSet<Vector3>();
		// 300 frames of wandering, recording every state name and every distinct position.
		for (int i = 0; i < 300; i++)
		{
			Engine.Step(WorldTests.Frame);
			states.Add(fsm.currentState.name);
			spots.Add(fsm.transform.position);
		}
		// It wanders, resting in Idle whenever it comes to a stop.
		Assert.Subset(new HashSet<string> { "Wonder", "Idle" }, states);
		// It must reach more than 100 spots, end more than 1 from its start, and never leave 10 of
		// the origin on x or z.
		Assert.True(spots.Count > 100 && Vector3.Distance(new Vector3(6, 0, 6), fsm.transform.position) > 1f);
		Assert.All(spots, p => Assert.True(Mathf.Abs(p.x) <= 10f && Mathf.Abs(p.z) <= 10f));

		// The player comes into its sight (beyond its weapon's range), then goes out of it.
		boot.Player.transform.position = fsm.transform.position + new Vector3(-5.5f, 0, 0);
		Engine.Run(0.5f, WorldTests.Frame);
		Assert.Equal("Followonattacked", fsm.currentState.name);
		boot.Player.transform.position = fsm.transform.position + new Vector3(0, 0, -7f);
		Engine.Step(WorldTests.Frame);
		Assert.Equal("Wonder", fsm.currentState.name);

		// A stun shot of 2 holds it in Stun for 2 seconds, the stun effect following it.
		boot.Player.transform.position = fsm.transform.position + new Vector3(0, 0, -2f);
		var stunGun = WorldTests.Gun(boot, Velvelin.Weapon.DamageType.Instant, new Damage { damageType = Damage.DamageType.Stun, damageMinValue = 2, damageMaxValue = 2 });
		// A stun of 2 holds Stun through 1.9 s, and it ends by 2.1 s. The single pooled StunEffect
		// keeps to the enemy's position meanwhile.
		WorldTests.FireAt(boot, stunGun, fsm.transform);
		Assert.Equal("Stun", fsm.currentState.name);
		Transform effect = PoolManager.Pools["Fx"].prefabPools.Single(p => p.prefab.name == "StunEffect").spawned.Single();
		Engine.Run(1.9f, WorldTests.Frame);
		Assert.Equal("Stun", fsm.currentState.name);
		Assert.Equal(fsm.transform.position, effect.position);
		Engine.Run(0.2f, WorldTests.Frame);
		Assert.NotEqual("Stun", fsm.currentState.name);
	}

	[Fact]
	public void NorviksSpitterLoadedFromTheSlotsSaveStillSeesThePlayer()
	{
		Random.InitState(5);
		// Norvik, the first level, Norvik again: now its spitter and its current state come from the slot's save.
		BootScene boot = TravelTests.ToHub(TravelTests.ToHub(TravelTests.AtStation(0, 2), 0), 2);
		var fsm = Object.FindObjectOfType<SpitterWalker_Normal_AI>().GetComponent<AIBehaviors>();
		boot.Player.transform.position = fsm.transform.position + new Vector3(-5.5f, 0, 0);
		Engine.Run(0.5f, WorldTests.Frame);
		Assert.Equal("Followonattacked", fsm.currentState.name);
	}

	[Fact]
	public void HitsHurtTheEnemyMeleeFromBehindDoublesAndAtZeroItBurnsDropsItsItemsAndIsNotSaved()
	{
		// Norvik's spitter, the player just south of it.
		BootScene boot = TravelTests.AtStation(0, 2);
		GameObject go = Object.FindObjectOfType<SpitterWalker_Normal_AI>().gameObject;
		var fsm = go.GetComponent<AIBehaviors>();
		var status = go.GetComponent<Unit_Status>();
		boot.Player.transform.position = go.transform.position - new Vector3(0, 0, 1.5f);
		Engine.Step(WorldTests.Frame);
		var knife = WorldTests.Gun(boot, Velvelin.Weapon.DamageType.Melee, new Damage { damageMinValue = 10, damageMaxValue = 10 });
		knife.handType = Velvelin.Weapon.HandType.Melee_OneHand;
		// Turned 180 degrees, it faces the player, so a 10-point hit takes both health values from
		// 100 to 90.
		go.transform.rotation = Quaternion.Euler(0, 180, 0);
		WorldTests.FireAt(boot, knife, go.transform);
		Assert.Equal((90f, 90f), (fsm.health, status.health));
		Assert.Equal("Followonattacked", fsm.currentState.name);
		go.transform.rotation = Quaternion.identity;          // its back to the player: a critical blow
		WorldTests.FireAt(boot, knife, go.transform);
		// From behind, the same hit costs 20 and spawns one CriticalHit_FX.
		Assert.Equal((70f, 70f), (fsm.health, status.health));
		Assert.Single(PoolManager.Pools["Fx"].prefabPools.Single(p => p.prefab.name == "CriticalHit_FX").spawned);

		// 70 more takes health from 70 to 0.
		WorldTests.FireAt(boot, WorldTests.Gun(boot, Velvelin.Weapon.DamageType.Instant, new Damage { damageMinValue = 70, damageMaxValue = 70 }), go.transform);
		Engine.Step(WorldTests.Frame);
		Assert.False(status.isAlive || go.GetComponent<Collider>().enabled || go.GetComponent<AIPathSimple>().enabled);
		// It drops its conductive gel.
		Transform drop = go.transform.parent.Find("Dropped item");
		Assert.Equal(go.transform.position, drop.position);
		// The drop holds 2 Conductive gel and sits where the enemy died.
		Assert.Equal(("Conductive gel", 2), (drop.GetComponentInChildren<Container>().itemContainer[0].item.itemName, drop.GetComponentInChildren<Container>().itemContainer[0].count));
		Engine.Run(3.4f, WorldTests.Frame);
		// After 3.4 s every sprite's _Cutoff has reached 1, and one burn-ash effect has spawned.
		Assert.All(go.GetComponentsInChildren<tk2dSprite>(), s => Assert.True(s.renderer.material.GetFloat("_Cutoff") >= 1f));
		Assert.Single(PoolManager.Pools["Fx"].prefabPools.Single(p => p.prefab.name == "FX_Particle_BurnAsh").spawned);

		// Saving removes the dead object. The slot's Terminal.dat keeps the dropped item's prefab
		// path and no spitter.
		boot.SM.SaveGame(GameManager.currentDataFile, false);
		Assert.True(go == null);
		string saved = System.IO.File.ReadAllText(System.IO.Path.Combine(persistent, "Data/Slot0/Terminal.dat"));
		Assert.Contains("Prefabs/Pickups/Dropped item", saved);
		Assert.DoesNotContain("SpitterWalker", saved);
	}

	[Fact]
	public void AttackClipEventsOfAnEnemyWithThePlayerInItsWeaponsRangeLightTheHeadAndSpitAtThePlayerWhoLosesHp()
	{
		Random.InitState(5);
		// Norvik's spitter, the player 2.5 south of it.
		BootScene boot = TravelTests.AtStation(0, 2);
		GameObject go = Object.FindObjectOfType<SpitterWalker_Normal_AI>().gameObject;
		// At 2.5 the player is inside the weapon's range, so within 0.5 s it attacks with its head
		// lit at alpha 1.
		boot.Player.transform.position = go.transform.position - new Vector3(0, 0, 2.5f);
		var fsm = go.GetComponent<AIBehaviors>();
		tk2dSprite head = go.GetComponent<SpitterWalker_Normal_AI>().head_lit;
		GameStats stats = boot.PlayerInfo.stats;
		float hp = stats.hp;
		Engine.Run(0.5f, WorldTests.Frame);
		Assert.Equal("Attack", fsm.currentState.name);
		Assert.Equal(1f, head.color.a, 3);
		Engine.Run(1f, WorldTests.Frame);
		Assert.Equal(0f, head.color.a, 3);
		// A second later the head is dark again and the player has lost 10 HP.
		Assert.Equal(hp - 10f, stats.hp, 1);

		// Out of its range it leaves the attack.
		boot.Player.transform.position = go.transform.position + new Vector3(0, 0, -5.5f);
		Engine.Run(0.1f, WorldTests.Frame);
		Assert.NotEqual("Attack", fsm.currentState.name);
	}
}
