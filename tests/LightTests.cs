/*
 * Builds a LightSystem2D on a main camera with its three cameras, then checks how 2D lights
 * register in its static list, how the system's and the lights' render textures are sized, when a
 * point light gets the static shader, and that destroyed lights leave the list. MakeSystem and
 * Lamp both set fields on an inactive object and only then activate it, so the components already
 * see those values when they wake. Each test steps the engine once before reading results.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LightTests : EngineTest
{
	/// <summary>
	/// Set by MakeSystem; the tests read its textures and cameras.
	/// </summary>
	LightSystem2D system;

	// The main camera with the light system and the three cameras it drives (1280x720 screen, size 5).
	void MakeSystem(int resolution = 1024, float shadowQuality = 1f)
	{
		var go = new GameObject("Main Camera");
		go.SetActive(false);
		system = go.AddComponent<LightSystem2D>();
		system.resolution = resolution;
		system.shadowQuality = shadowQuality;
		system.mask_camera = new GameObject("Mask Camera", typeof(Camera)).camera;
		system.light_camera = new GameObject("Light Camera", typeof(Camera)).camera;
		system.perception_camera = new GameObject("Perception Camera", typeof(Camera)).camera;
		// Activation comes last so the system wakes with the resolution, quality and cameras
		// already set.
		go.SetActive(true);
	}

	static T Lamp<T>(Vector3 at, bool simple = false) where T : Light2DX
	{
		var go = new GameObject(typeof(T).Name, typeof(MeshFilter), typeof(MeshRenderer));
		go.transform.position = at;
		go.SetActive(false);
		var light = go.AddComponent<T>();
		// Set while inactive, so the light's start-up already knows whether it is simple.
		light.isSimpleLight = simple;
		go.SetActive(true);
		return light;
	}

	/// <summary>
	/// Counts how many entries of the system's static light list are this very object, so a double
	/// registration shows as 2.
	/// </summary>
	static int Registered(Light2DX light) { return Enumerable.Range(0, LightSystem2D.NumberLight).Count(i => ReferenceEquals(LightSystem2D.Light(i), light)); }
	static RenderTexture Texture(Light2DX light) { return (RenderTexture)light.renderer.sharedMaterial.mainTexture; }
	static string ShaderName(Light2DX light) { return light.renderer.sharedMaterial.shader.name; }

	[Fact]
	public void EachLightRegistersOnceInItsList()
	{
		MakeSystem();
		var lamp = Lamp<PointLight2D>(Vector3.zero);
		var simple = Lamp<PointLight2D>(Vector3.zero, simple: true);
		// Disabling and enabling again must not add the light a second time.
		lamp.enabled = false;
		lamp.enabled = true;
		Engine.Step();
		Assert.Equal(1, Registered(lamp));
		Assert.Equal(0, Registered(simple));
		// A simple light is kept out of the list but still gets a render texture, 256 wide.
		Assert.Equal(256, Texture(simple).width);
	}

	[Fact]
	public void SystemAndLightTexturesAreSizedByTheirRules()
	{
		MakeSystem(resolution: 32, shadowQuality: 0.5f);
		var point = Lamp<PointLight2D>(Vector3.zero);
		point.resolution = 16;
		var ambient = Lamp<AmbientLight2D>(Vector3.zero);
		ambient.resolutionWidth = 4;
		ambient.resolutionHeight = 100;
		var direction = Lamp<DirectionLight2D>(Vector3.zero);
		Engine.Step();
		// With resolution 32 and shadow quality 0.5 the expected sizes are a mask of 64x64 and
		// shadow and perception textures of 640x360, half the 1280x720 screen.
		Assert.Equal(new[] { 64, 64 }, new[] { system.texture_mask.width, system.texture_mask.height });
		Assert.Equal(new[] { 640, 360 }, new[] { system.texture_shadow.width, system.texture_shadow.height });
		Assert.Equal(new[] { 640, 360 }, new[] { system.texture_perception.width, system.texture_perception.height });
		Assert.Equal(15f, system.mask_camera.orthographicSize);
		Assert.Equal(new[] { 32, 32 }, new[] { Texture(point).width, Texture(point).height });
		// The point light's 16 is expected doubled to 32; the ambient width 4 becomes 8 while its
		// height 100 stays.
		Assert.Equal(new[] { 8, 100 }, new[] { Texture(ambient).width, Texture(ambient).height });
		// 455 is 256 widened by 16:9 (455.1) and cut to a whole number.
		Assert.Equal(new[] { 455, 256 }, new[] { Texture(direction).width, Texture(direction).height });
	}

	[Fact]
	public void PointLightOutsideTheMaskAreaIsDrawnStatic()
	{
		// Mask half-size 15 (5 + distance 10), range 3; across x it is widened by the 16:9 aspect.
		MakeSystem();
		// The x half-width is 15 x 16/9 = 26.67: at x 27 the light's near edge, 27 - 3 = 24, is
		// inside.
		var inside = Lamp<PointLight2D>(new Vector3(27f, 0f, 0f));
		var farDeep = Lamp<PointLight2D>(new Vector3(0f, 0f, 19f));
		// At x 30 the near edge, 27, is past 26.67, so the light is outside.
		var farSide = Lamp<PointLight2D>(new Vector3(30f, 0f, 0f));
		Engine.Step();
		Assert.Equal("LightRender/PointFinal", ShaderName(inside));
		Assert.Equal("LightRender/StaticPointFinal", ShaderName(farDeep));
		Assert.Equal("LightRender/StaticPointFinal", ShaderName(farSide));
		// At z 19 the near edge, 16, is past 15; moved to z 17 it is 14, back inside, and the next
		// step changes the shader again.
		farDeep.transform.position = new Vector3(0f, 0f, 17f);
		Engine.Step();
		Assert.Equal("LightRender/PointFinal", ShaderName(farDeep));
	}

	[Fact]
	public void DestroyedLightsDropOutWithoutBreakingTheFrame()
	{
		MakeSystem();
		var ambient = Lamp<AmbientLight2D>(Vector3.zero);
		var gone = Lamp<PointLight2D>(Vector3.zero);
		var kept = Lamp<PointLight2D>(Vector3.zero);
		// Only the component is destroyed here, while the other light loses its whole object; both
		// take effect at the end of the frame.
		Object.Destroy(ambient);
		Object.Destroy(gone.gameObject);
		kept.range = 2f;
		Engine.Step();
		Assert.Equal(0, Registered(ambient));
		Assert.Equal(0, Registered(gone));
		Assert.Equal(1, Registered(kept));
		// The kept light's scale is expected at twice its range, 2 x 2 = 4.
		Assert.Equal(Vector3.one * 4f, kept.transform.localScale);
	}
}
