/*
 * Checks how weapon fire turns into damage. Each test builds a weapon with Weapon, places bodies
 * on the Unit layer with Body, and shoots with Fire, which calls Handle_Fire from the world
 * origin. Instant shots, projectiles and melee swings are tested against doors, a shielded player
 * and an enemy that drops items on death. The constructor makes a fresh spawn pool and clears the
 * sound records, so the pool and played-sound assertions see only that test's activity.
 */
using System.Linq;
using AIBehavior;
using PathologicalGames;
using UnityEngine;
using Xunit;

public class DamageTests : EngineTest
{
	/// <summary>
	/// Layer numbers that are turned into single-bit masks: Wall for hitLayers and Unit for
	/// targetLayers. The tests expect walls to shield and only Unit bodies to take damage.
	/// </summary>
	const int Wall = 8, Unit = 9;
	readonly SpawnPool pool;

	public DamageTests()
	{
		// The first test expects this pool to hold exactly one prefab pool once the ammo has been
		// fired.
		pool = new GameObject("DamagePool").AddComponent<SpawnPool>();
		MasterAudio.ClearRecords();
	}

	// A weapon firing the pooled ammo prefab that carries DamageBase, as the weapon prefabs do.
	static Velvelin.Weapon Weapon(Velvelin.Weapon.DamageType type, float range, float damage)
	{
		var ammo = new GameObject("Ammo");
		ammo.AddComponent<DamageBase>();
		var weapon = Add<Velvelin.Weapon>("Weapon");
		weapon.damageType = type;
		weapon.range = range;
		weapon.shotsPerFire = 1;
		// The ammo becomes a prefab so the weapon spawns pooled copies of it.
		weapon.ammoPrefab = Engine.MakePrefab(ammo).transform;
		weapon.hitLayers = 1 << Wall;
		weapon.targetLayers = 1 << Unit;
		// Min and max are equal, so every hit deals a fixed amount that the HP assertions can
		// count on.
		weapon.damageList.Add(new Damage { damageMinValue = damage, damageMaxValue = damage });
		return weapon;
	}

	static T Body<T>(string name, Vector3 position) where T : Component
	{
		// The collider on the Unit layer is what matches the weapon's targetLayers. The position
		// is set before the component is added.
		var go = new GameObject(name, typeof(BoxCollider)) { layer = Unit };
		go.transform.position = position;
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Every shot starts at the origin, so a body's distance is simply the length of its position.
	/// </summary>
	static void Fire(Velvelin.Weapon weapon, Vector3 toward) { weapon.Handle_Fire(Vector3.zero, toward, weapon.transform); }

	[Fact]
	public void ShotDamagesTheFirstTargetInRangeOnlyAndWallsShield()
	{
		var gun = Weapon(Velvelin.Weapon.DamageType.Instant, 5f, 10f);
		Door near = Body<Door>("Near", new Vector3(0, 0, 3)), far = Body<Door>("Far", new Vector3(8, 0, 0));
		Door shielded = Body<Door>("Shielded", new Vector3(0, 0, -4));
		new GameObject("Wall", typeof(BoxCollider)) { layer = Wall }.transform.position = new Vector3(0, 0, -2);
		// Range 5, damage 10. Near is 3 away and drops from 100 to 90. Far is 8 away, out of
		// range, and keeps 100. Shielded is 4 away behind the wall at z -2 and keeps 100.
		Fire(gun, Vector3.forward);
		Fire(gun, Vector3.right);
		Fire(gun, Vector3.back);
		Assert.Equal(new[] { 90f, 100f, 100f }, new[] { near.HP, far.HP, shielded.HP });
		// Instant shots leave no ammo spawned.
		Assert.Empty(pool.prefabPools.Single().spawned);

		var launcher = Weapon(Velvelin.Weapon.DamageType.Projectile, 5f, 10f);
		launcher.speed = 10f;
		Fire(launcher, Vector3.forward);
		// The projectile has not reached Near when Fire returns, so HP is still 90. At speed 10 it
		// covers 5 units in 0.5 s, past Near's 3, which leaves 80.
		Assert.Equal(90f, near.HP);
		Engine.Run(0.5f, 0.05f);
		Assert.Equal(80f, near.HP);
	}

	[Fact]
	public void MeleeSwingStrikesEachBodyInItsArcOnce()
	{
		var club = Weapon(Velvelin.Weapon.DamageType.Melee, 2f, 10f);
		club.angle = 120f;
		// Three shots per fire still give each body only one strike.
		club.shotsPerFire = 3;
		Door front = Body<Door>("Front", new Vector3(0, 0, 1.5f)), behind = Body<Door>("Behind", new Vector3(0, 0, -1.5f));
		Door beyond = Body<Door>("Beyond", new Vector3(0, 0, 4f));
		// One body of two colliders sharing its rigidbody.
		var big = new GameObject("Big", typeof(Rigidbody)).AddComponent<Door>();
		foreach (float z in new[] { 0.8f, 1.3f })
		{
			var part = new GameObject("Part", typeof(BoxCollider));
			part.layer = Unit;
			part.transform.parent = big.transform;
			part.transform.position = new Vector3(1.2f, 0, z);
		}
		// Range 2, arc 120 facing +z. Front at 1.5 ahead loses 10. Behind is outside the arc and
		// Beyond is out of range. Big's parts sit about 1.44 and 1.77 away at roughly 56 and 43
		// degrees off forward, so both are inside, yet Big loses only 10 once.
		Fire(club, Vector3.forward);
		Assert.Equal(new[] { 90f, 100f, 100f, 90f }, new[] { front.HP, behind.HP, beyond.HP, big.HP });
	}

	[Fact]
	public void DoorIsDestroyedOnceByHitsAndStaysOpen()
	{
		var gun = Weapon(Velvelin.Weapon.DamageType.Instant, 5f, 60f);
		var door = Body<Door>("Door", new Vector3(0, 0, 2));
		door.navMeshObs = door.gameObject.AddComponent<Pathfinding.NavmeshCut>();
		door.doorTagObject = new GameObject("DoorTag");
		// 60 damage against 100 HP leaves the door standing at 40. The second shot destroys it.
		Fire(gun, Vector3.forward);
		Assert.False(door.isDestroyed);
		Fire(gun, Vector3.forward);
		Assert.True(door.isDestroyed && door.isOpen);
		Assert.False(door.collider.enabled || door.navMeshObs.enabled || door.doorTagObject.activeSelf);
		// After deserialisation the destroyed door must stay open with its nav mesh cut off.
		door.OnDeserialized();
		Assert.True(door.isOpen && !door.navMeshObs.enabled);
	}

	[Fact]
	public void PlayerHitLosesHpLessItsShieldsAndIsInfectedUnlessImmune()
	{
		var gun = Weapon(Velvelin.Weapon.DamageType.Instant, 5f, 20f);
		gun.damageList.Add(new Damage { damageType = Damage.DamageType.Stun, damageMinValue = 50f, damageMaxValue = 50f });
		var player = Body<UnitMovement_Player>("Player", new Vector3(0, 0, 2));
		player.gameStats = player.gameObject.AddComponent<GameStats>();
		player.gameStats.hp = 100f;
		player.gameStats.shield_Physical = 50f;
		player.gameStats.shield_Infection = 50f;
		player.player_Sound = player.gameObject.AddComponent<Player_Sound>();
		Fire(gun, Vector3.forward);
		// The 20-point hit costs 10 HP with a physical shield of 50 set. The Stun entry leaves the
		// player infected at 5.
		Assert.Equal(90f, player.gameStats.hp, 3);
		Assert.True(player.gameStats.isInfection);
		Assert.Equal(5f, player.gameStats.infection, 3);
		Assert.Contains("Player_Damaged_0", MasterAudio.playedSounds);
		player.gameStats.isInfectionImmune = true;
		// With immunity set, the hit still costs 10 HP, but infection stays at 5.
		Fire(gun, Vector3.forward);
		Assert.Equal(80f, player.gameStats.hp, 3);
		Assert.Equal(5f, player.gameStats.infection, 3);

		player.isControllable = true;
		// HandleDeath takes control away from the player.
		player.HandleDeath();
		Assert.False(player.isControllable);
	}

	[Fact]
	public void EnemyDiesOnceWhenItsHealthRunsOutAndDropsItsItems()
	{
		GameManager.playerInfo_Cache = Add<PlayerInfo>("PlayerInfo");
		var gun = Weapon(Velvelin.Weapon.DamageType.Instant, 5f, 20f);
		var level = new GameObject("Level");
		var go = new GameObject("Walker", typeof(BoxCollider), typeof(AIBehaviors), typeof(AIPathSimple), typeof(Seeker), typeof(Unit_Status));
		// The object stays inactive while its components, health and drop list are set, and is
		// activated once all are in place.
		go.SetActive(false);
		go.layer = Unit;
		go.transform.parent = level.transform;
		go.transform.position = new Vector3(0, 0, 3);
		go.AddComponent<BitingWalker_TubeSecurity_AI>();
		// 30 health against 20-damage shots: the first shot leaves it alive and the second kills
		// it.
		go.GetComponent<AIBehaviors>().health = 30f;
		var pickup = Engine.MakePrefab(new GameObject("Pass"));
		var status = go.GetComponent<Unit_Status>();
		status.AddItem(new DropItem { prefab = pickup, chancePercentage = 100 });
		// A 100 percent drop and a 0 percent drop. Only Pass should appear beside the walker under
		// Level, at the walker's position.
		status.AddItem(new DropItem { prefab = Engine.MakePrefab(new GameObject("Never")), chancePercentage = 0 });
		go.SetActive(true);

		Fire(gun, Vector3.forward);
		Engine.Step();
		Assert.True(status.isAlive);
		Fire(gun, Vector3.forward);
		// A tenth of a second of frames is enough for the death to disable the collider, the path
		// follower and the behaviour.
		Engine.Run(0.1f, 0.05f);
		Assert.False(status.isAlive || go.collider.enabled || go.GetComponent<AIPathSimple>().enabled || go.GetComponent<AIBehaviors>().enabled);
		var dropped = level.transform.Cast<Transform>().Where(t => t.name != "Walker").ToList();
		Assert.Equal(new[] { "Pass" }, dropped.Select(t => t.name));
		Assert.Equal(go.transform.position, dropped[0].position);
	}
}
