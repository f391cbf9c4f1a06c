using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

/// <summary>
/// One firing of a weapon, on the pooled ammo prefab: finds what it hits, sends OnHit to it, runs
/// the DamageFX beside it and goes back to the "Damage" pool.
/// </summary>
public class DamageBase : MonoBehaviour {

	public Velvelin.Weapon weapon;
	public bool isBack;
	public Vector3 startPos;
	public string meleeHitSoundName;

	Vector3 direction;
	Transform source;
	int shotsInFlight;

	public void Init(Vector3 startPos, Vector3 endPos, Transform fxEmissionSource)
	{
		this.startPos = startPos;
		direction = (endPos - startPos).normalized;
		source = fxEmissionSource;
		transform.position = startPos;
	}

	/// <summary>
	/// Melee strikes up to shotsPerFire bodies within range and within half the angle of the aim;
	/// a swing that strikes none lands on what lies straight ahead. Other weapons fire shotsPerFire
	/// shots spread evenly over angle: instant ones hit at once, projectiles travel at speed up to
	/// range.
	/// </summary>
	public void ExecuteDamage()
	{
		int shots = Mathf.Max(1, Mathf.RoundToInt(weapon.shotsPerFire));
		if(weapon.damageType == Velvelin.Weapon.DamageType.Melee)
		{
			if(Strike(shots) == 0 && !Shot(startPos, direction, weapon.range))
				ShowFX(startPos + direction * weapon.range, -direction, null, direction);
			Despawn();
			return;
		}

		// One count is this loop's own, so a projectile that lands in its first step does not
		// despawn the shot before the loop does it again.
		shotsInFlight = shots + 1;
		for(int i = 0; i < shots; i++)
		{
			// Three shots over 30 degrees go out at -15, 0 and +15.
			float offset = shots > 1 ? weapon.angle * ((float)i / (shots - 1) - 0.5f) : 0f;
			Vector3 dir = Quaternion.AngleAxis(offset, Vector3.up) * direction;

			if(weapon.damageType == Velvelin.Weapon.DamageType.Projectile && weapon.speed > 0f)
			{
				StartCoroutine(Fly(dir));
				continue;
			}
			if(!Shot(startPos, dir, weapon.range))
				ShowFX(startPos + dir * weapon.range, -dir, null, dir);
			shotsInFlight--;
		}
		if(--shotsInFlight == 0)
			Despawn();
	}

	IEnumerator Fly(Vector3 dir)
	{
		Vector3 pos = startPos;
		float left = weapon.range;
		bool hit = false;
		while(true)
		{
			float step = Mathf.Min(weapon.speed * Time.deltaTime, left);
			hit = Shot(pos, dir, step);
			pos += dir * step;
			left -= step;
			transform.position = pos;
			if(hit || left <= 0f)
				break;
			yield return null;
		}
		if(!hit)
			ShowFX(pos, -dir, null, dir);
		if(--shotsInFlight == 0)
			Despawn();
	}

	/// <summary>
	/// True when the ray meets a collider of hitLayers or targetLayers; a target takes the hit, so
	/// does a Targetable (a window), and the impact FX plays either way.
	/// </summary>
	bool Shot(Vector3 from, Vector3 dir, float distance)
	{
		RaycastHit hit;
		if(!Physics.Raycast(from, dir, out hit, distance, weapon.hitLayers | weapon.targetLayers))
			return false;

		if(((1 << hit.collider.gameObject.layer) & weapon.targetLayers) != 0)
			Hit(hit.collider);
		Targetable targetable = hit.collider.GetComponent<Targetable>();
		if(targetable != null)
			targetable.OnHit(new HitEffectList(), new Target { transform = hit.transform });
		ShowFX(hit.point, -dir, hit.collider, dir);
		return true;
	}

	int Strike(int count)
	{
		Collider[] found = Physics.OverlapSphere(startPos, weapon.range, weapon.targetLayers);
		System.Array.Sort(found, (a, b) => a.bounds.SqrDistance(startPos).CompareTo(b.bounds.SqrDistance(startPos)));

		List<Transform> struck = new List<Transform>();
		foreach(Collider col in found)
		{
			Transform body = Body(col);
			if(struck.Count >= count || struck.Contains(body) || (source != null && source.IsChildOf(body)))
				continue;

			// Out of the swing, or shielded by a wall or a nearer body.
			Vector3 to = col.bounds.center - startPos;
			RaycastHit hit;
			if(Vector3.Angle(Flat(direction), Flat(to)) > weapon.angle * 0.5f
			   || !Physics.Raycast(startPos, to, out hit, to.magnitude, weapon.hitLayers | weapon.targetLayers)
			   || Body(hit.collider) != body)
				continue;

			struck.Add(body);
			Hit(hit.collider);
			ShowFX(hit.point, -to.normalized, hit.collider, to.normalized);
		}
		return struck.Count;
	}

	/// <summary>
	/// The unit or door the collider belongs to takes OnHit. isBack: the attacker stands behind it,
	/// so the blow travels the way the body faces.
	/// </summary>
	void Hit(Collider col)
	{
		Transform body = Body(col);
		isBack = Vector3.Dot(Flat(body.position - startPos), body.forward) > 0f;
		col.gameObject.SendMessageUpwards("OnHit", this, SendMessageOptions.DontRequireReceiver);
	}

	void ShowFX(Vector3 point, Vector3 normal, Collider col, Vector3 dir)
	{
		DamageFX fx = GetComponent<DamageFX>();
		if(fx == null)
			return;
		fx.Init(this, point, normal, col, dir, startPos + dir * weapon.range);
		fx.SpawnFX();
	}

	void Despawn()
	{
		PoolManager.Pools["Damage"].Despawn(transform);
	}

	// A unit's colliders share its rigidbody, so one body takes one blow.
	static Transform Body(Collider col)
	{
		Rigidbody rb = col.attachedRigidbody;
		return rb != null ? rb.transform : col.transform;
	}

	static Vector3 Flat(Vector3 v)
	{
		return new Vector3(v.x, 0f, v.z);
	}
}
