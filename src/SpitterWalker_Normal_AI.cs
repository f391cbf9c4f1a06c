/*
 * Enemy behaviour for a spitting walker, built on UnitAIBase and an AIBehavior state machine.
 * Awake builds a head-glow tween sequence, which the attack-begin animation event replays, and
 * points the weapon's emission at the emitter. The attack event then fires from the emitter along
 * its up axis. Normal damage lowers the fsm's health and switches to the follow state. Stun damage
 * forces a timed Stun state with a matching effect. On death it disables colliders and pathing,
 * drops loot and dissolves its sprites with a burn material in a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
using AIBehavior;
using DG.Tweening;
using Pathfinding;
using DarkTonic.MasterAudio;

public class SpitterWalker_Normal_AI : UnitAIBase {

	public string baseName;

	[DoNotSerialize]
	public tk2dSprite head_lit;
	
	[DoNotSerialize]
	public Transform emitter;
	
	[DoNotSerialize]
	public Material burnMaterial;

	static int maxLayerOrder = 0;
	
	Sequence sequenceHeadLit;
	Tweener tweenLitUp;
	Tweener tweenLitDown;

	tk2dSprite[] allSprite;

	void Awake()
	{
		Init();
		// Caches every child sprite once, so ProcessBurn can swap their materials on death.
		allSprite = spriteBase.GetComponentsInChildren<tk2dSprite>();
		weapon.fxEmission = emitter;
		
		// The glow fades in over 0.2 s, and the fade-out starts at 0.5 s and lasts 0.4 s, so one
		// attack glow spans 0.9 s.
		tweenLitUp = DOTween.ToAlpha(() => head_lit.color, x => head_lit.color = x, 1f, 0.2f);
		tweenLitDown = DOTween.ToAlpha(() => head_lit.color, x => head_lit.color = x, 0f, 0.4f);  
		
		sequenceHeadLit = DOTween.Sequence();
		sequenceHeadLit.Insert(0f, tweenLitUp);
		sequenceHeadLit.Insert(0.5f, tweenLitDown);
	}

	public override void OnHit (DamageBase damageBase)
	{
		MasterAudio.PlaySound3DAtVector3AndForget("Zombie_Damaged", transform.position);
		foreach(Damage damage in damageBase.weapon.damageList)
		{
			if(damage.damageType == Damage.DamageType.Normal)
			{
				float damageAmount = damage.GetRandomDamage();
				// Back hits with a melee weapon other than a fist skip the random roll: a maximum
				// of 10 deals 20.
				if(damageBase.weapon.isMeleeWeapon_ExcludingFist() && damageBase.isBack)
				{
					Debug.Log("Critical hit! - Enemy");
					damageAmount = damage.GetMaxDamage() * 2f;
					PoolManager.Pools["Fx"].Spawn("CriticalHit_FX", transform.position, Quaternion.Euler(Vector3.zero));
				}
				// A stunned walker that takes damage stays in Stun instead of switching to the
				// follow state.
				if(fsm.currentState.name != "Stun")
				{
					fsm.ChangeActiveStateByName("Followonattacked");
				}

				fsm.health -= damageAmount;
				unit_Status.health = fsm.health;
			}
			if(damage.damageType == Damage.DamageType.Stun)
			{
				// For stun damage the maximum value is the duration in seconds. It is written into
				// every timer trigger of the Stun state, so the state and the stun effect last the
				// same time.
				float stunDuration = damage.GetMaxDamage();
				foreach(AIBehavior.BaseTrigger trigger in fsm.GetStateByName("Stun").triggers)
				{
					if(trigger.GetType() == typeof(AIBehavior.TimerTrigger))
					{
						AIBehavior.TimerTrigger timerTrigger = trigger as AIBehavior.TimerTrigger;
						timerTrigger.duration = stunDuration;
					}
				}
				fsm.ChangeActiveStateByName("Stun");

				Transform stunEffect = PoolManager.Pools["Fx"].Spawn("StunEffect", transform.position, Quaternion.Euler(Vector3.zero));
				FX_Manager fx = stunEffect.GetComponent<FX_Manager>();
				fx.delayTimeBeforeDespawn = stunDuration;
				fx.parentTransform = transform;
				fx.ForceStartFX();
			}
		}
	}

	public override void OnAnimation_AttackBegin ()
	{
		sequenceHeadLit.Restart();
	}

	public override void OnAnimation_Attack ()
	{
		weapon.Handle_Fire(emitter.position, emitter.position + emitter.up, emitter);
	}

	public override void OnDeath ()
	{
		// Turns off every child collider and makes the body kinematic, so the corpse no longer
		// collides or is pushed while it burns.
		Collider[] cols = GetComponentsInChildren<Collider>();
		foreach(Collider c in cols)
		{
			c.enabled = false;
		}
		rigidbody.isKinematic = true;
		
		aiPathSimple.StopAllCoroutines();
		aiPathSimple.currentDirection = Vector3.zero;
		aiPathSimple.enabled = false;
		
		fsm.health = 1000;
		unit_Status.isAlive = false;
		
		unit_Status.DropItemNow(transform.position);
		
		StartCoroutine(ProcessBurn());
	}

	IEnumerator ProcessBurn()
	{
		Transform tempTransform = PoolManager.Pools["Fx"].Spawn("FX_Particle_BurnAsh", transform.position, Quaternion.Euler(new Vector3(90f,0f,0f)));
		
		float cutoff = 0f;
		foreach(tk2dSprite sprite in allSprite)
		{
			sprite.ignoreMaterialChange = true;
			sprite.renderer.material = burnMaterial;
		}
		while(cutoff < 1f)
		{
			// Cutoff rises 0.3 per second, so the dissolve ends after about 3.3 seconds, and the
			// loop stops once cutoff reaches 1.
			cutoff += Time.deltaTime * 0.3f;
			foreach(tk2dSprite sprite in allSprite)
			{
				sprite.renderer.material.SetFloat("_Cutoff", cutoff);
			}
			yield return new WaitForEndOfFrame();
		}
	}
	
	public override void OnDeserialized ()
	{
		Reset_Status();
		// Relinks the weapon to the emitter after deserialization, as Awake does.
		weapon.fxEmission = emitter;
		Debug.Log(weapon.fxEmission.position);
	}
}
