/*
 * Holds one weapon's stats and fires it. Handle_Fire spawns the ammo prefab from the "Damage" pool
 * and hands it this weapon plus the shot's start, end and emission point. It then runs the damage
 * at once, plays the colour tween and spawns a muzzle effect. Other methods classify the hand
 * type, look up damage entries, scale stats into display percentages and deep-copy another weapon.
 */
using UnityEngine;
using PathologicalGames;
using System.Collections.Generic;

namespace Velvelin
{
	public class Weapon : MonoBehaviour 
	{
		
		public enum DamageType
		{
			Instant,
			Projectile,
			Melee,
		};
		public enum HandType
		{
			Fist,
			Melee_OneHand,
			Melee_TwoHand,
			Handgun,
			Rifle,
			Biggun,
		};
		
		public enum BatteryType
		{
			Light,
			StunGun,
			LazerGun,
			PlasmaGun,
		}
		
		public string gunName;
		public bool isInstantDamage = true;
		public string iconSpriteName;
		public float shotsPerFire;
		public float aimTime;
		public float critialChance;
		public float damageDuration;
		public float shotInterval;
		public float range;
		public float speed;
		public float angle;
		public int energyMax;
		public int energyCost;
		public float reloadTime;
		public float fxDuration;
		public bool isReloading;
		public LayerMask hitLayers;
		public LayerMask targetLayers;
		
		public DamageType damageType;
		public HandType handType;
		public BatteryType batteryType;
		public Transform ammoPrefab;
		public Transform fxEmission;
		public Transform emitEffect;
		
		public string fireSound;
		public string reloadSound;
		
		public List<Damage> damageList;
		
		/// <summary>
		/// Found among the children in Awake; when there is none, firing skips the tween.
		/// </summary>
		dfTweenColor tweenColor;
		
		void Awake ()
		{	
			tweenColor = GetComponentInChildren<dfTweenColor>();
			// Guarantees a list, so lookups iterate an empty list instead of failing.
			if (damageList == null) {
				damageList = new List<Damage> ();
			}
		}
		
		public void Handle_Fire (Vector3 startPos, Vector3 endPos, Transform fxEmissionSource)
		{		
			
			Transform spawn = PoolManager.Pools ["Damage"].Spawn (ammoPrefab, startPos, Quaternion.Euler(Vector3.zero));
			DamageBase damageBase = spawn.GetComponent<DamageBase> ();
			// This is set before Init and ExecuteDamage so the damage object can read this weapon;
			// DamageFX, for one, reads weapon.fxDuration through it.
			damageBase.weapon = this;
			damageBase.Init (startPos, endPos, fxEmissionSource);
			damageBase.ExecuteDamage ();
			
			if(tweenColor != null)
				tweenColor.Play();
			
			if(emitEffect != null)
			{
				Transform particleEffect = PoolManager.Pools["Fx"].Spawn(emitEffect, fxEmissionSource.position, Quaternion.Euler(Vector3.zero));
				// Parenting makes the muzzle effect follow the emission point as it moves.
				particleEffect.parent = fxEmissionSource;
			}
		}
		
		public bool isMeleeWeapon()
		{
			// Fist counts as melee here, unlike in isMeleeWeapon_ExcludingFist.
			if(handType == HandType.Fist || handType == HandType.Melee_OneHand || handType == HandType.Melee_TwoHand)
				return true;
			else return false;
		}
		
		public bool isMeleeWeapon_ExcludingFist()
		{
			if(handType == HandType.Melee_OneHand || handType == HandType.Melee_TwoHand)
				return true;
			else return false;
		}
		
		/// <summary>
		/// Returns the first entry of the given type, or null when none matches.
		/// </summary>
		public Damage GetDamageOfType(Damage.DamageType damageType)
		{
			foreach(Damage damage in damageList)
				if(damage.damageType == damageType)
					return damage;
				
			return null;
		}
		
		public float GetPercentage_Damage()
		{
			Damage damage = GetDamageOfType(Damage.DamageType.Normal);
			if(damage!=null)
				return damage.GetMaxDamage()/25f;
			else return 0;
		}
		
		public float GetPercentage_Range()
		{
			// A range of 15 maps to 1, so 6 gives 0.4.
			return range/15;
		}
		
		public float GetPercentage_Critical()
		{
			// A critical chance of 20 maps to 1.
			return critialChance/20;
		}
		
		public float GetPercentage_RateOfFire()
		{
			// This is shots per second divided by 10: an interval of 0.2 gives 5 shots per second,
			// or 0.5. Because the math is in floats, a zero interval yields infinity.
			return (1/shotInterval)/10;
		}

				
		public void Copy(Weapon source)
		{
			this.gunName = source.gunName;
			this.isInstantDamage = source.isInstantDamage;
			this.shotsPerFire = source.shotsPerFire;
			this.aimTime = source.aimTime;
			this.critialChance = source.critialChance;
			this.damageDuration = source.damageDuration;
			this.shotInterval = source.shotInterval;
			this.range = source.range;
			this.speed = source.speed;
			this.angle = source.angle;
			this.energyMax = source.energyMax;
			this.energyCost = source.energyCost;
			this.reloadTime = source.reloadTime;
			this.fxDuration = source.fxDuration;
			this.isReloading = source.isReloading;
			this.hitLayers = source.hitLayers;
			this.targetLayers = source.targetLayers;
			this.iconSpriteName = source.iconSpriteName;
			this.damageType = source.damageType;
			this.handType = source.handType;
			this.batteryType = source.batteryType;
			this.ammoPrefab = source.ammoPrefab;
			this.emitEffect = source.emitEffect;
			this.fireSound = source.fireSound;
			this.reloadSound = source.reloadSound;
			// The list is rebuilt with fresh Damage objects, so this weapon does not share entries
			// with the source.
			this.damageList = new List<Damage>();
			foreach(Damage damage in source.damageList)
			{
				Damage copy = new Damage();
				copy.Copy(damage);
				this.damageList.Add(copy);
			}
		}
	}
}
