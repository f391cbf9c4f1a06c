/*
 * Plays the visual and audio feedback for one damage event. Init stores the hit data and its
 * DamageBase. SpawnFX then draws a trail from the damage's start position to the hit point. When a
 * collider was hit, it also spawns pooled "Fx" prefabs chosen by fxType and plays the damage's hit
 * sound. Init must run before SpawnFX, because every spawn step reads the stored fields and
 * damageBase.
 */
using UnityEngine;
using Vectrosity;
using PathologicalGames;

public class DamageFX : MonoBehaviour {

	public enum FXType {
		Physical,
		Electric,
		Laser,
		Plasma
	};
	public Material weaponTrailMaterial;
	public FXType fxType;
	
	DamageBase damageBase;
	Vector3 hitPosition;
	Vector3 hitNormal;
	Collider hitCollider;
	VectorLine line;

	/// <summary>
	/// Of its parameters, only the DamageBase, hit position, hit normal and collider are stored.
	/// </summary>
	public void Init(DamageBase damageBaseSource, Vector3 hitPositionSource, Vector3 hitNormalSource, Collider hitColliderSource,
		Vector3 directionSource, Vector3 endPointSource)
	{
		damageBase = damageBaseSource;
		hitPosition = hitPositionSource;
		hitNormal = hitNormalSource;
		hitCollider = hitColliderSource;
	}

	public void SpawnFX()
	{
		SpawnFX_Trajectory();
		// With no collider, only the trail is drawn and no sound plays.
		if(hitCollider != null)
		{
			// A collider whose physic material name contains "Zombie" gets the flesh-hit effects;
			// any other collider gets the wall effects.
			if(hitCollider.material.name.Contains("Zombie")) SpawnFX_Hit();
			else SpawnFX_WallHit();
		}
	}
	
	void SpawnFX_Hit()
	{
		if(fxType == FXType.Physical)
		{
			// The biomass burst faces along the surface normal, while the blood splash is rotated
			// -90 degrees about x.
			PoolManager.Pools["Fx"].Spawn("BiomassHit_FX",hitPosition, Quaternion.LookRotation(hitNormal, Vector3.up));
			PoolManager.Pools["Fx"].Spawn("BloodSplash01",hitPosition, Quaternion.Euler(new Vector3(-90,0,0)));
			if(hitCollider.material.name.Contains("Zombie"))PoolManager.Pools["Fx"].Spawn("BiomassHit_FX",hitPosition, Quaternion.LookRotation(hitNormal, Vector3.up));
		}
		
		if(fxType == FXType.Electric)
			PoolManager.Pools["Fx"].Spawn("StunGun_Bust", hitPosition, Quaternion.Euler(new Vector3(-90,0,0)));

		if(fxType == FXType.Laser)
			PoolManager.Pools["Fx"].Spawn("LaserGun_Bust", hitPosition, Quaternion.Euler(new Vector3(-90,0,0)));
		
		if(fxType == FXType.Plasma)
			PoolManager.Pools["Fx"].Spawn("PlasmaGun_Bust", hitPosition, Quaternion.Euler(new Vector3(-90,0,0)));
		
		MasterAudio.PlaySound3DAtVector3AndForget(damageBase.meleeHitSoundName, hitPosition);
	}
	
	void SpawnFX_Trajectory()
	{
		// A trail is drawn only when a trail material is assigned.
		if(weaponTrailMaterial!=null)
			DrawBulletTrajectory(damageBase.startPos, hitPosition, damageBase.weapon.fxDuration);
	}
	
	void SpawnFX_WallHit()
	{
		if(fxType == FXType.Physical)
		{
		}
		
		if(fxType == FXType.Electric)
			PoolManager.Pools["Fx"].Spawn("StunGun_Bust", hitPosition, Quaternion.Euler(new Vector3(-90,0,0)));
		
		if(fxType == FXType.Laser)
			PoolManager.Pools["Fx"].Spawn("LaserGun_Bust", hitPosition, Quaternion.Euler(new Vector3(-90,0,0)));
		
		if(fxType == FXType.Plasma)
			PoolManager.Pools["Fx"].Spawn("PlasmaGun_Bust", hitPosition, Quaternion.Euler(new Vector3(-90,0,0)));
		
		MasterAudio.PlaySound3DAtVector3AndForget(damageBase.meleeHitSoundName, hitPosition);
	}
	
	void DrawBulletTrajectory(Vector3 startPos, Vector3 finishPos, float duration)
	{
		Vector3[] linePoints = new Vector3[2];
		linePoints[0] = startPos;
		linePoints[1] = finishPos;
		
		// The line is white at 40% alpha and lasts the weapon's fxDuration.
		line = VectorLine.SetLine3D(new Color(1f, 1f, 1f, .4f), duration,  linePoints);
		line.material = weaponTrailMaterial;
		line.vectorObject.renderer.sortingLayerName = "Effect";
		line.vectorObject.renderer.sortingOrder = 10;
		// Width scales with screen height, so a 1080-pixel screen gives a 10.8-pixel line.
		line.lineWidth = Screen.height*0.01f;
		line.Draw3D();
	}
	void Update () {
	
	}
}
