/*
 * HUD and display checks: the FPS label, floating texts used directly and from a pool, the sprite
 * animation adapter, the game clock, chat warnings and the camera. The scene-level tests build the
 * boot scene or start a save slot through BootTests and run frames of Frame length.
 */
using System.Linq;
using PathologicalGames;
using UnityEngine;
using Xunit;

public class HudTests : EngineTest
{
	[Fact]
	public void FpsLabelShowsTheMeanFrameRateOfEachInterval()
	{
		UILabel fps = BootScene.Create().UIRoot.transform.Find("FPS").GetComponent<UILabel>();
		// Just under 0.5 s at 1/64 leaves the label empty. The step that completes 0.5 s shows
		// 64.00, and the next half second at 1/32 shows 32.00.
		Engine.Run(0.5f - 1f / 64f, 1f / 64f);
		Assert.Equal("", fps.text);
		Engine.Step(1f / 64f);
		Assert.Equal("64.00 fps", fps.text);
		Engine.Run(0.5f, 1f / 32f);
		Assert.Equal("32.00 fps", fps.text);
	}

	// A floating text as the "InGameText" prefab holds it: a text mesh whose colour a tween fades.
	static GameObject FloatingText()
	{
		var go = new GameObject("InGameText", typeof(tk2dTextMesh), typeof(dfTweenColor), typeof(dfTweenGroup));
		var fade = go.GetComponent<dfTweenColor>();
		fade.Target = new dfComponentMemberInfo { Component = go.GetComponent<tk2dTextMesh>(), MemberName = "color" };
		fade.Length = 1f;
		go.GetComponent<dfTweenGroup>().Tweens.Add(fade);
		go.AddComponent<InGameText>();
		return go;
	}

	[Fact]
	public void FloatingTextShowsFadesAndIsDestroyedAfterItsTime()
	{
		var go = FloatingText();
		var mesh = go.GetComponent<tk2dTextMesh>();
		// Scale 2 and time 1.5. By 1.2 s the tween has faded alpha to 0 but the object remains. By
		// 1.6 s it is destroyed.
		go.GetComponent<InGameText>().RunText("+25 Scrap", 2f, 1.5f, Color.red, false);
		Assert.Equal("+25 Scrap", mesh.text);
		Assert.Equal(new Vector3(2f, 2f, 1f), mesh.scale);
		Assert.Equal(Color.red, mesh.color);
		Engine.Run(1.2f, 0.1f);
		Assert.Equal(new Color(1f, 0f, 0f, 0f), mesh.color);
		Assert.True(go != null);
		Engine.Run(0.4f, 0.1f);
		Assert.True(go == null);
	}

	[Fact]
	public void PooledFloatingTextGoesBackToThePickupPool()
	{
		var pool = Add<SpawnPool>("PickupPool");
		pool.CreatePrefabPool(new PrefabPool(Engine.MakePrefab(FloatingText()).transform));
		Transform text = pool.Spawn("InGameText", Vector3.zero, Quaternion.identity);
		// Passing true returns the text to the pool: after 1.1 s it is despawned and inactive but
		// not destroyed.
		text.GetComponent<InGameText>().RunText("Ammo", 1f, 1f, Color.white, true);
		Engine.Run(1.1f, 0.1f);
		Assert.True(text != null);
		Assert.False(text.gameObject.activeSelf);
		Assert.False(pool.IsSpawned(text));
	}

	[Fact]
	public void AnimationAdapterKeepsTheSpriteColourAndPassesOnItsOwn()
	{
		var sprite = Add<tk2dSprite>("Icon");
		sprite.color = Color.yellow;
		var label = Add<tk2dTextMesh>("Label");
		label.color = Color.grey;
		var a = sprite.gameObject.AddComponent<tk2dAnimationAdapter>();
		var b = label.gameObject.AddComponent<tk2dAnimationAdapter>();
		Engine.Step();
		// The first step makes the adapter take the sprite's yellow. The label keeps its grey.
		Assert.Equal(Color.yellow, a.color);
		Assert.Equal(Color.yellow, sprite.color);
		Assert.Equal(Color.grey, label.color);
		a.color = b.color = Color.red;
		a.scale = b.scale = new Vector3(2f, 2f, 1f);
		// Colour and scale set on the adapters are copied onto the sprite and the label.
		Engine.Step();
		Assert.Equal(Color.red, sprite.color);
		Assert.Equal(new Vector3(2f, 2f, 1f), sprite.scale);
		Assert.Equal(Color.red, label.color);
		Assert.Equal(new Vector3(2f, 2f, 1f), label.scale);
	}

	/// <summary>
	/// A 30th of a second, the step used in the slot tests.
	/// </summary>
	const float Frame = 1f / 30f;

	[Fact]
	public void ClockRunsAtTheGamesRateAndTheHudShowsDayTimeAndSpeed()
	{
		BootScene boot = BootTests.StartSlot(0);
		GameDateTime date = boot.PlayerInfo.stats.dateTime;
		UI_DateTimeControl clock = boot.UI.ui_DateTimeControl;
		int minutes = date.Min;
		Engine.Run(10f, Frame);
		// Ten seconds advance the clock ten game minutes.
		Assert.Equal(minutes + 10, date.Min);
		Assert.Equal(("1", "00", date.Min.ToString("D2")), (clock.Day.text, clock.Hour.text, clock.Min.text));
		Assert.Equal("condition_play", clock.TimeSpeed.spriteName);
		boot.SM.PauseGame();
		Engine.Run(2f, Frame);
		// While paused, the minutes stand still and the speed sprite shows pause.
		Assert.Equal(minutes + 10, date.Min);
		Assert.Equal("condition_pause", clock.TimeSpeed.spriteName);
	}

	[Fact]
	public void ChatWarnsOfLowHpStaminaAndBatteryAndTellsOfSaving()
	{
		BootScene boot = BootTests.StartSlot(1);
		GameStats stats = boot.PlayerInfo.stats;
		string Lines() { return string.Join("|", boot.UI.playerChat.chatLables.Select(l => l.text)); }
		(stats.hp, stats.battery) = (30f, 10f);
		Engine.Run(20f, Frame);
		// HP 30 and battery 10 give no warnings over 20 s.
		Assert.DoesNotContain("Need", Lines());
		stats.stamina = 5f;
		Engine.Run(2f, Frame);
		// Once stamina is at 5, all three warnings appear in this order within 2 s.
		Assert.Contains("Need healing!|Running out of stamina|Battery is running out of energy", Lines());
		boot.SM.SaveGame(GameManager.currentDataFile, false);
		Engine.Step(Frame);
		// Saving adds the saving line last.
		Assert.EndsWith("|Saving game ... ", Lines());
	}

	[Fact]
	public void DisplayTextShowsPooledTextAtThePlaceAndPutsItBack()
	{
		BootScene boot = BootScene.Create();
		boot.UI.DisplayText("Door unlocked", new Vector3(1f, 0f, 2f), 40f, 1f, Color.yellow);
		SpawnPool pool = PoolManager.Pools["Pickup"];
		Transform text = pool.prefabPools[0].spawned.Single();
		Assert.Equal("Door unlocked", text.GetComponent<tk2dTextMesh>().text);
		Assert.Equal(new Vector3(1f, 0f, 2f), text.position);
		Engine.Run(1.1f, 0.1f);
		Assert.False(pool.IsSpawned(text) || text.gameObject.activeSelf);
	}

	[Fact]
	public void CameraFollowsThePlayerLeaningTowardTheAim()
	{
		BootScene boot = BootTests.StartSlot(2);
		Transform camera = boot.GM.Main_Camera.transform;
		boot.Player.transform.position = new Vector3(2f, 0f, 3f);
		Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0f);
		Engine.Step(Frame);
		// A centred mouse puts the camera 3 above the player.
		Assert.Equal(new Vector3(2f, 3f, 3f), camera.position);
		Input.mousePosition = new Vector3(Screen.width, Screen.height, 0f);
		Engine.Run(0.5f, Frame);
		Assert.True(camera.position.x > 2.1f && camera.position.x < 2.5f);
		Engine.Run(0.6f, Frame);
		// Aiming at the corner eases the camera over about a second to x + 0.5 and z + 0.75.
		Assert.Equal(new Vector3(2.5f, 3f, 3.75f), camera.position);
	}
}
