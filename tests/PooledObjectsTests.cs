/*
 * Checks two pooled-object behaviours against SpawnPool pools built in the test. The first is a
 * SpawnPoint that spawns into a virus pool up to its cap, disables itself, and starts over when
 * re-enabled. The second is a pair of GunHitFX instances that return to their pool once an
 * animation or a tween timer runs out. Pool registers each given object, made into a prefab by the
 * engine helper, as a PrefabPool on a new pool. HitFx builds the inactive sources those prefabs
 * come from.
 */
using PathologicalGames;
using UnityEngine;
using Xunit;

public class PooledObjectsTests : EngineTest
{
	static SpawnPool Pool(string name, params GameObject[] prefabs)
	{
		var pool = Add<SpawnPool>(name);
		foreach (GameObject prefab in prefabs) pool.CreatePrefabPool(new PrefabPool(Engine.MakePrefab(prefab).transform));
		return pool;
	}

	[Fact]
	public void SpawnPointSpawnsVirusesUpToItsMaximumAndAgainWhenReenabled()
	{
		var viruses = Pool("VirusPool", new GameObject("VirusSmall")).prefabPools[0].spawned;
		var go = new GameObject("SpawnPoint");
		// Kept inactive while it is configured, so the SpawnPoint starts only once its cap and
		// position are set.
		go.SetActive(false);
		go.transform.position = new Vector3(2f, 0f, 5f);
		var point = go.AddComponent<SpawnPoint>();
		point.maxNumberOfSpawns = 3;
		go.SetActive(true);

		// At 1.25 s two viruses exist at the point's position. By 4.25 s the cap of three is
		// reached and the point has disabled itself. Re-enabling it adds three more to the same
		// list, six in all.
		Engine.Run(1.25f, 0.1f);
		Assert.Equal(2, viruses.Count);
		Assert.Equal(go.transform.position, viruses[0].position);
		Engine.Run(3f, 0.1f);
		Assert.Equal(3, viruses.Count);
		Assert.False(point.enabled);
		point.enabled = true;
		Engine.Run(3f, 0.1f);
		Assert.Equal(6, viruses.Count);
	}

	static GameObject HitFx(string name, bool animated)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		go.AddComponent<MeshRenderer>();
		var fx = go.AddComponent<GunHitFX>();
		fx.baseSprite = go.AddComponent<tk2dSprite>();
		if (animated)
		{
			var library = go.AddComponent<tk2dSpriteAnimation>();
			library.clips = new[] { new tk2dSpriteAnimationClip { name = "Hit", fps = 10f, frames = new tk2dSpriteAnimationFrame[3], wrapMode = tk2dSpriteAnimationClip.WrapMode.Once } };
			go.AddComponent<tk2dSpriteAnimator>().library = library;
		}
		else
		{
			fx.tweenGroup = go.AddComponent<dfTweenGroup>();
			fx.timeTillDestroy = 0.2f;
		}
		return go;
	}

	[Fact]
	public void GunHitFxGoesBackToTheFxPoolWhenItsAnimationOrTweenTimeEnds()
	{
		var pool = Pool("FxPool", HitFx("HitAnim", true), HitFx("HitTween", false));
		Transform anim = pool.Spawn("HitAnim", Vector3.zero, Quaternion.identity);
		Transform tween = pool.Spawn("HitTween", Vector3.zero, Quaternion.identity);
		Assert.True(anim.GetComponent<Renderer>().enabled);

		// The tween fx lives 0.2 s and the clip has three frames at 10 fps, so it runs 0.3 s. At
		// 0.15 s both are spawned, at 0.25 s only the tween is gone, and at 0.35 s the animated
		// one is gone too.
		Engine.Run(0.15f, 0.05f);
		Assert.True(pool.IsSpawned(anim) && pool.IsSpawned(tween));
		Engine.Run(0.1f, 0.05f);
		Assert.True(pool.IsSpawned(anim));
		Assert.False(pool.IsSpawned(tween));
		Assert.False(tween.gameObject.activeSelf);
		Engine.Run(0.1f, 0.05f);
		Assert.False(pool.IsSpawned(anim));
		Assert.False(anim.gameObject.activeSelf);
		Assert.False(anim.GetComponent<Renderer>().enabled);
		// A despawned instance is hidden, its renderer is off, and it is parented back under the
		// pool.
		Assert.Same(pool.transform, anim.parent);

		// Spawning again hands back the same instance, turns its renderer back on and restarts the
		// Hit clip.
		Assert.Same(anim, pool.Spawn("HitAnim", Vector3.zero, Quaternion.identity));
		Assert.True(anim.GetComponent<Renderer>().enabled);
		Assert.Equal("Hit", anim.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		Assert.True(anim.GetComponent<tk2dSpriteAnimator>().Playing);
	}
}
