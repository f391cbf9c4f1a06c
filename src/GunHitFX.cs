/*
 * Pooled hit effect that shows a sprite on spawn from the "Fx" pool, then hides it and returns to
 * the pool. OnSpawned restarts the sprite animation and any tween group. The effect despawns when
 * the animation completes or, if a tween group is set, timeTillDestroy seconds later. Awake caches
 * the renderer, animator and default clip name that these callbacks use.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class GunHitFX : MonoBehaviour {
	
	public tk2dSprite baseSprite;
	public dfTweenGroup tweenGroup;
	public float timeTillDestroy = 0.1f;
	
	Renderer spriteRenderer;
	tk2dSpriteAnimator spriteAnimator;
	string spriteAnimationName;
	

	void Awake() {
		spriteRenderer = baseSprite.GetComponent<Renderer>();
		spriteAnimator = baseSprite.GetComponent<tk2dSpriteAnimator>();
		
		if(spriteAnimator!=null)
			spriteAnimationName = spriteAnimator.DefaultClip.name;
	}

	void Start () {
	
	}
	
	IEnumerator WaitTillDestroy()
	{
		yield return new WaitForSeconds(timeTillDestroy);
		
		spriteRenderer.enabled = false;
		
		PoolManager.Pools["Fx"].Despawn(transform);
	}
	
	void OnSpawned()
	{
		spriteRenderer.enabled = true;
		if(spriteAnimator !=null)
		{
			spriteAnimator.Play(spriteAnimationName);
			// Assignment replaces any earlier callback, so reused instances do not stack handlers.
			spriteAnimator.AnimationCompleted = AnimationCompleteDelegate;
		}
		
		if(tweenGroup != null)
		{
			// Stopping first restarts the tween from its beginning on a reused instance.
			tweenGroup.Stop();
			tweenGroup.Play();
			StartCoroutine(WaitTillDestroy());
		}

	}
	void OnDespawned()
	{
		spriteRenderer.enabled = false;
		if(spriteAnimator !=null)
		{
			spriteAnimator.Stop();
		}
		// Moves the effect back under the pool's transform, undoing any parent set while it was
		// active.
		transform.parent = PoolManager.Pools["Fx"].transform;
	}

    // Define the callback method
	void AnimationCompleteDelegate( tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip ) {
		spriteRenderer.enabled = false;
		PoolManager.Pools["Fx"].Despawn(transform);
    }
}
