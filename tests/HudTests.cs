using PathologicalGames;
using UnityEngine;
using Xunit;

public class HudTests : EngineTest
{
	[Fact]
	public void FpsLabelShowsTheMeanFrameRateOfEachInterval()
	{
		var hud = new GameObject("FPS");
		hud.SetActive(false);
		var fps = hud.AddComponent<HUDFPS>();
		fps.FPSLabel = Add<UILabel>("Label");
		hud.SetActive(true);
		Engine.Run(0.5f - 1f / 64f, 1f / 64f);
		Assert.Equal("", fps.FPSLabel.text);
		Engine.Step(1f / 64f);
		Assert.Equal("64.00 fps", fps.FPSLabel.text);
		Engine.Run(0.5f, 1f / 32f);
		Assert.Equal("32.00 fps", fps.FPSLabel.text);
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
		Assert.Equal(Color.yellow, a.color);
		Assert.Equal(Color.yellow, sprite.color);
		Assert.Equal(Color.grey, label.color);
		a.color = b.color = Color.red;
		a.scale = b.scale = new Vector3(2f, 2f, 1f);
		Engine.Step();
		Assert.Equal(Color.red, sprite.color);
		Assert.Equal(new Vector3(2f, 2f, 1f), sprite.scale);
		Assert.Equal(Color.red, label.color);
		Assert.Equal(new Vector3(2f, 2f, 1f), label.scale);
	}
}
