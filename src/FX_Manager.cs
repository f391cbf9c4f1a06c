using UnityEngine;
using System.Collections;
using PathologicalGames;

/// <summary>
/// A pooled effect started on demand: it plays its particles, follows parentTransform and goes back
/// to the "Fx" pool after delayTimeBeforeDespawn seconds.
/// </summary>
public class FX_Manager : MonoBehaviour {

	public float delayTimeBeforeDespawn;
	public Transform parentTransform;

	public void ForceStartFX()
	{
		StopAllCoroutines();
		foreach(ParticleSystem particle in GetComponentsInChildren<ParticleSystem>())
		{
			particle.Play();
		}
		StartCoroutine(DespawnAfterDelay());
	}

	IEnumerator DespawnAfterDelay()
	{
		float time = 0f;
		while(time < delayTimeBeforeDespawn)
		{
			// Follows by position only, so the effect never goes down with its parent.
			if(parentTransform != null)
			{
				transform.position = parentTransform.position;
			}
			time += Time.deltaTime;
			yield return null;
		}
		parentTransform = null;
		PoolManager.Pools["Fx"].Despawn(transform);
	}
}
