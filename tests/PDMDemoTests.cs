/*
 * Drives the projectile page of the PDM propagation demo through its on-screen Next, Back and
 * Projectiles buttons, and checks which projectile clone is live and which name label shows. The
 * constructor fills each field the demo reads before activating it: the projectile templates stay
 * inactive and are only cloned, and the object arrays it does not use are left empty. Clones are
 * found by the "(Clone)" suffix Unity gives instantiated objects.
 */
using System.Linq;
using Nordarex.PDM;
using UnityEngine;
using Xunit;

public class PDMDemoTests : EngineTest
{
	readonly PDM_Demo_PROPAGATION demo;
	readonly GameObject[] projectiles, labels;

	public PDMDemoTests()
	{
		// The demo looks for a camera tagged MainCamera.
		new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" };
		// The templates start inactive; only their clones are expected live.
		GameObject Hidden(string name) { var go = new GameObject(name); go.SetActive(false); return go; }
		projectiles = new[] { Hidden("Fireball"), Hidden("Arrow"), Hidden("Orb") };
		labels = new[] { new GameObject("FireballName"), new GameObject("ArrowName"), new GameObject("OrbName") };
		var go = new GameObject("Demo");
		go.SetActive(false);
		demo = go.AddComponent<PDM_Demo_PROPAGATION>();
		demo.HERO = new GameObject("Hero", typeof(ThirdPersonCameraPDM));
		demo.Phoenix = new GameObject("Phoenix");
		demo.Colliders_to_hide = new GameObject("Colliders");
		demo.Nebula = Hidden("Nebula");
		demo.Leaf_floor = new GameObject("Leaves");
		// The four fields share one empty object, since these tests look at none of them.
		demo.GlobalPropagate = demo.Flammables = demo.Conductors = demo.FlameThrowers = new GameObject("Effects");
		demo.AURAS = demo.SWORDS = demo.SPLINES = demo.FIELDS = demo.FLOWS = demo.SHIELDS = demo.SKINNED_MESH
			= demo.VORTEXES = demo.WEATHER = demo.PARTICLE_PAINT = demo.IMAGE = new GameObject[0];
		demo.PROJECTILES = projectiles;
		demo.PROJECTILE_NAMES = labels;
		demo.btnTexture = new Texture2D(1, 1);
		demo.PROJECTILES_Texture = new Texture2D(1, 1) { name = "Projectiles" };
		go.SetActive(true);
	}

	/// <summary>
	/// Clicks the demo's button with this label, then steps one frame so the result can be seen.
	/// </summary>
	void Click(string label) { GUI.Click(label); Engine.Step(); }

	// The one live projectile clone and the one name label shown.
	void AssertShown(int index)
	{
		string clone = projectiles[index].name + "(Clone)";
		// Exactly one clone must be in the scene, so the previous projectile has been removed.
		Assert.Equal(new[] { clone }, Object.FindObjectsOfType<Transform>().Select(t => t.name).Where(n => n.EndsWith("(Clone)")));
		Assert.Equal(new[] { labels[index] }, labels.Where(l => l.activeSelf));
		Assert.DoesNotContain(projectiles, p => p.activeSelf);
	}

	[Fact]
	public void NextAndBackSpawnTheNeighbouringProjectileWithItsNameWrappingAtTheEnds()
	{
		// The first frame spawns projectile 0 with its label.
		Engine.Step();
		AssertShown(0);
		Click("Next");
		AssertShown(1);
		Click("Back");
		AssertShown(0);
		// Back from the first projectile wraps to the last one, index 2.
		Click("Back");
		AssertShown(2);
		Click("Next");
		AssertShown(0);
	}

	[Fact]
	public void ProjectilesButtonLeavesForTheNebulaModeAndBack()
	{
		Engine.Step();
		Click("Projectiles");
		Assert.True(demo.Nebula.activeSelf);
		Assert.False(demo.Leaf_floor.activeSelf);
		Click("Next");
		// In nebula mode Next spawns nothing.
		Assert.DoesNotContain(Object.FindObjectsOfType<Transform>(), t => t.name.EndsWith("(Clone)"));
		Click("Projectiles");
		Assert.False(demo.Nebula.activeSelf);
		// Back from nebula mode, Next moves on from projectile 0 to projectile 1 again.
		Click("Next");
		AssertShown(1);
	}
}
