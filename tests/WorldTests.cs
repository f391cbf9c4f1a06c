using System.Linq;
using InControl;
using PathologicalGames;
using UnityEngine;
using Xunit;

public class WorldTests : EngineTest
{
	internal const float Frame = 1f / 30f;

	// A new game in its first level (the player at (-6, 0, -6), facing +z), as the boot tests start it.
	internal static BootScene Level() { return BootTests.StartSlot(0); }

	// A level object made from its prefab file, where the level scene places it.
	internal static GameObject Place(string prefab, Vector3 position)
	{
		var go = (GameObject)Object.Instantiate(Resources.Load("Prefabs/" + prefab), position, Quaternion.identity);
		go.transform.parent = GameObject.Find("SerializeBase").transform;
		return go;
	}

	// The player stands just south of a level object, that far from its middle, and faces it.
	internal static void Face(BootScene boot, Component target, float away)
	{
		boot.Player.transform.position = target.transform.position - new Vector3(0f, 0f, away);
		Input.mousePosition = new Vector3(Screen.width * 0.5f, Screen.height, 0f);
		Engine.Run(1f, Frame);
	}

	// The Use key as the player presses it (InControl's Action1), for a frame.
	internal static void Use()
	{
		InputManager.ActiveDevice.Action1.SetPressed(true);
		Engine.Step(Frame);
		InputManager.ActiveDevice.Action1.SetPressed(false);
		Engine.Step(Frame);
	}

	// The player faces a level object and presses Use: the stage graph acts on what the cursor names.
	internal static void UseFacing(BootScene boot, Component target)
	{
		Face(boot, target, 0.8f);
		Use();
	}

	// The player opens a level container with Use, takes into the inventory with right clicks the
	// first slot showing each title (all it gives when none is named) and closes it (a test seeds
	// Random first, so random loot is known).
	internal static void Loot(BootScene boot, string container, params string[] titles)
	{
		UseFacing(boot, GameObject.Find(container).transform);
		ContainerItemCtrl first;
		foreach (string title in titles)
			UICamera.Click(boot.UI.contCtrl.GetComponentsInChildren<ContainerItemCtrl>().First(s => s.title == title).gameObject, 1);
		while (titles.Length == 0 && (first = boot.UI.contCtrl.GetComponentInChildren<ContainerItemCtrl>()).count > 0) UICamera.Click(first.gameObject, 1);
		Use();
	}

	internal const string Spitter = "Unit/Enemy/SpitterWalker/SpitterWalker_Normal", Guard = "Unit/Enemy/BitingWalker_TubeSecurity/BitingWalker_TubeSecurity";

	// A weapon in the player's hand, firing the plain ammo prefab at enemies and doors.
	internal static Velvelin.Weapon Gun(BootScene boot, Velvelin.Weapon.DamageType type, params Damage[] damage)
	{
		var gun = boot.Player.gameObject.AddComponent<Velvelin.Weapon>();
		gun.damageType = type;
		gun.range = 3f;
		gun.angle = 90f;
		gun.shotsPerFire = 1;
		gun.ammoPrefab = ((GameObject)Resources.Load("Prefabs/Weapon/Spit")).transform;
		gun.hitLayers = 1 << BootScene.SolidLayer;
		gun.targetLayers = 1 << BootScene.BiomassLayer | 1 << BootScene.DoorLayer;
		gun.damageList.AddRange(damage);
		return gun;
	}

	internal static void FireAt(BootScene boot, Velvelin.Weapon gun, Transform target)
	{
		gun.Handle_Fire(boot.Player.transform.position, target.position, boot.Player.transform);
	}

	public override void Dispose()
	{
		StageManager.GM = null;
		GameManager.currentTemperatureLevel = 0f;
		base.Dispose();
	}

	[Fact]
	public void GameTimeRollsSecondsIntoMinutesHoursAndDays()
	{
		var time = new GameDateTime { Hour = 23, Min = 59, Sec = 30f };
		time.AddSeconds(45f);
		Assert.Equal((2, 0, 0, 15f), (time.Day, time.Hour, time.Min, time.Sec));
		time.AddSeconds(2 * 86400f + 90 * 60f);
		Assert.Equal("Day 4 01:30", time.GetHeaderName());
	}

	[Fact]
	public void SceneInformationPublishesTheLevelTemperature()
	{
		Add<SceneInformation>("NavigationManager").temperature = 0.4f;
		Engine.Step();
		Assert.Equal(0.4f, GameManager.currentTemperatureLevel);
	}

	[Fact]
	public void ObjectTipIsSeenInFrontOfTheCameraAndHighlightsForTwoSeconds()
	{
		var manager = new GameObject("GameManager");
		manager.SetActive(false);
		StageManager.GM = manager.AddComponent<GameManager>();
		StageManager.GM.Main_Camera = Add<Camera>("Main Camera");
		var tip = Add<ObjectTip>("Tip");
		tip.transform.position = new Vector3(0, 0, 5);
		Assert.True(tip.ViewCheck(tip));
		tip.transform.position = new Vector3(0, 0, -5);
		Assert.False(tip.ViewCheck(tip));

		tip.ForceHighLight();
		Engine.Run(1.9f, 0.1f);
		Assert.True(tip.isActive);
		Engine.Run(0.2f, 0.1f);
		Assert.False(tip.isActive);
	}

	[Fact]
	public void PooledEffectPlaysFollowsItsParentAndGoesBackAfterItsDelay()
	{
		var pool = new GameObject("FxPool").AddComponent<SpawnPool>();
		var prefab = new GameObject("StunEffect", typeof(ParticleSystem), typeof(FX_Manager));
		var fx = pool.Spawn(Engine.MakePrefab(prefab).transform, Vector3.zero, Quaternion.identity).GetComponent<FX_Manager>();
		var zombie = new GameObject("Zombie");
		fx.delayTimeBeforeDespawn = 1f;
		fx.parentTransform = zombie.transform;
		fx.ForceStartFX();
		Assert.True(fx.GetComponent<ParticleSystem>().isPlaying);
		zombie.transform.position = new Vector3(3, 0, 0);
		Engine.Run(0.5f, 0.1f);
		Assert.Equal(zombie.transform.position, fx.transform.position);
		Assert.True(pool.IsSpawned(fx.transform));
		Engine.Run(0.6f, 0.1f);
		Assert.False(pool.IsSpawned(fx.transform) || fx.gameObject.activeSelf);
	}

	[Fact]
	public void FlashlightSpotTurnsTheShortWayAfterItsSource()
	{
		var light = Add<LightObject>("FlashLight");
		light.spotLight0 = new GameObject("Spot", typeof(MeshFilter), typeof(MeshRenderer)).AddComponent<PointLight2D>();
		light.rotationSourceTranform = new GameObject("Aim").transform;
		light.rotationSourceTranform.eulerAngles = new Vector3(0, 10, 0);
		light.SetRotation_Immediate(350f);
		Engine.Step(0.05f);
		Assert.Equal(0f, light.spotLight0.spotRotation, 3);
		Engine.Run(2f, 0.05f);
		Assert.Equal(10f, light.spotLight0.spotRotation, 1);
	}

	[Fact]
	public void HubSetupGivesOneGuardTheTubePassOnceItDropsItAtDeathAndUseTakesIt()
	{
		BootScene boot = Level();
		// The first level is the start hub's scene: its one-time setup at the load (StageManager.LoadScene)
		// gave its guard the tube pass; a second setup gives none.
		var setting = GameObject.Find("SerializeBase").GetComponent<SceneSetting>();
		Assert.Equal(SceneSetting.SceneType.Hub, setting.sceneType);
		setting.SetupScene();
		BitingWalker_TubeSecurity_AI guard = Object.FindObjectOfType<BitingWalker_TubeSecurity_AI>();
		DropItem pass = guard.unit_Status.dropItems.Single();
		Assert.Equal(("Key/Tube security pass", 100, "Tube security pass"), (pass.itemAssetPath, pass.chancePercentage, pass.prefab.name));

		// Killed, it leaves the pass; the player faces it and uses it, and a right click takes it.
		boot.Player.transform.position = guard.transform.position - new Vector3(0f, 0f, 2f);
		FireAt(boot, Gun(boot, Velvelin.Weapon.DamageType.Instant, new Damage { damageMinValue = 200, damageMaxValue = 200 }), guard.transform);
		Engine.Step(Frame);
		UseFacing(boot, setting.transform.Find("Tube security pass"));
		Assert.Equal("Container", boot.SM.FSM.ActiveStateName);
		Assert.True(UICamera.Click(boot.UI.contCtrl.GetComponentInChildren<ContainerItemCtrl>().gameObject, 1));
		Assert.Contains("Tube security", boot.PlayerInfo.playerInventory.playerInventory_Key._keys);
	}

	[Fact]
	public void HaldensSpawnPointSpawnsItsVirusesFromThePool()
	{
		TravelTests.AtStation(0);
		Engine.Run(10f, Frame);
		Assert.Equal(5, PoolManager.Pools["Virus"].prefabPools[0].spawned.Count);
	}

	[Fact]
	public void ColdZoneSetsTheSceneTemperatureWhileThePlayerIsInsideTintingTheLightAndTheConditions()
	{
		// Norvik's cold room, behind the red door, and its lamp.
		BootScene boot = TravelTests.AtStation(0, 2);
		var zone = GameObject.Find("ColdRoom");
		var lamp = zone.transform.parent.GetComponentsInChildren<PointLight2D>().Single(l => l.transform.position == zone.transform.position);
		Engine.Run(0.2f, Frame);
		Assert.Equal(0f, GameManager.currentTemperatureLevel);

		float body = boot.PlayerInfo.stats.temperature;
		boot.Player.transform.position = zone.transform.position;
		Engine.Run(0.2f, Frame);
		Assert.Equal(0.8f, GameManager.currentTemperatureLevel);
		Assert.True(boot.PlayerInfo.stats.temperature < body);
		Color tint = GameManager.currentLevelLightColor;
		Assert.Equal((0.68f, 0.84f, 1f), ((float)System.Math.Round(tint.r, 3), (float)System.Math.Round(tint.g, 3), tint.b));
		// The main camera's light system draws the level's lights in their colour and the tint, 1.4 times as bright.
		Assert.Equal(1.4f * tint.r * lamp.colorVolumetric.r, lamp.renderer.sharedMaterial.color.r, 3);
		Assert.Equal(0.2f, boot.UI.ui_EffectControl.Hypothermmia_Gauge.fillAmount, 3);
		Assert.Equal(1f, boot.Player.player_FX.FX_Breath.startColor.a);

		boot.Player.transform.position = new Vector3(2, 0, 9);
		Engine.Run(0.2f, Frame);
		Assert.Equal(0f, GameManager.currentTemperatureLevel);
		Assert.Equal(Color.white, GameManager.currentLevelLightColor);
	}
}
