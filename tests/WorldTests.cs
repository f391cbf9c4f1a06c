using PathologicalGames;
using UnityEngine;
using Xunit;

public class WorldTests : EngineTest
{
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
		tip.highLight = new GameObject("HighLight");
		tip.transform.position = new Vector3(0, 0, 5);
		Assert.True(tip.ViewCheck(tip));
		tip.transform.position = new Vector3(0, 0, -5);
		Assert.False(tip.ViewCheck(tip));

		tip.ForceHighLight();
		Engine.Run(1.9f, 0.1f);
		Assert.True(tip.highLight.activeSelf);
		Engine.Run(0.2f, 0.1f);
		Assert.False(tip.highLight.activeSelf || tip.isActive);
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
}
