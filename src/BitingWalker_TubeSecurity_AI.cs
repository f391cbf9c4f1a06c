using UnityEngine;

/// <summary>
/// Biting walker guarding the tube; in hub scenes one of them carries the tube security pass
/// (SceneSetting), which it drops when it dies.
/// </summary>
public class BitingWalker_TubeSecurity_AI : UnitAIBase {

	void Awake()
	{
		Init();
	}

	public override void OnHit (DamageBase damageBase)
	{
		foreach(Damage damage in damageBase.weapon.damageList)
		{
			if(damage.damageType == Damage.DamageType.Normal)
			{
				fsm.health -= damage.GetRandomDamage();
				unit_Status.health = fsm.health;
			}
		}
	}

	public override void OnDeath ()
	{
		// The body stops taking hits, moving and thinking, then drops what it carries.
		foreach(Collider c in GetComponentsInChildren<Collider>())
		{
			c.enabled = false;
		}
		aiPathSimple.currentDirection = Vector3.zero;
		aiPathSimple.enabled = false;
		fsm.enabled = false;

		unit_Status.isAlive = false;
		unit_Status.DropItemNow(transform.position);
	}
}
