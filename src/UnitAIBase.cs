/*
 * Shared AI logic for units. Init gathers the pathing, status, controller, behaviour and seeker
 * components on this object and caches the player's status and movement from GameManager.
 * OnAnimation_Attack fires the weapon. EnableAI and DisableAI switch pathing, controller and
 * animator together, and SetSeekerTag swaps the seeker's walkable tag mask.
 */
using UnityEngine;
using PathologicalGames;

[RequireComponent (typeof(Unit_Status))]
[DoNotSerializePublic]
public class UnitAIBase : MonoBehaviour {
	
	public Velvelin.Weapon weapon;
	
	public GameObject spriteBase;
	public GameObject deadSptireBase;
	
	[SerializeThis]
	public Unit_Status unit_Status;
	public Unit_DetectObject unit_DetectDoor;
	
	protected AIPathSimple aiPathSimple;
	public AIBehavior.AstarCharacterController astarCharacterController;
	protected AIBehavior.AIBehaviors fsm;
	
	protected PlayerStatus playerStatus;
	protected Sylelix_Normal_Movement playerMovement;
	
	protected Seeker seeker;
	
	public enum SeekerTagType {Normal, PlayerDetected};
	
	public virtual void Init()
	{
		aiPathSimple = GetComponent<AIPathSimple>();
		unit_Status = GetComponent<Unit_Status>();
		astarCharacterController = GetComponent<AIBehavior.AstarCharacterController>();
		fsm = GetComponent<AIBehavior.AIBehaviors>();
		seeker = GetComponent<Seeker>();
		
		playerStatus = GameManager.playerInfo_Cache.playerStatus;
		playerMovement = GameManager.playerMovement_Cache;
		
		Reset_Status();
	}
	
	public void Reset_Status()
	{
	}
	
	public virtual void OnHit(DamageBase damageBase)
	{
		
	}
	
	public virtual void OnDeath()
	{
		
	}
		
	public virtual void OnAnimation_AttackBegin()
	{
		
	}
	
	public virtual void OnAnimation_Attack()
	{
		// Fires from one unit above the unit toward a point one unit ahead at the same height,
		// along its facing.
		weapon.Handle_Fire(transform.position + Vector3.up, transform.position + transform.forward + Vector3.up, transform);
	}
	
	public virtual void EnableAI()
	{
		aiPathSimple.enabled = true;
		GetComponent<AIBehavior.AstarCharacterController>().enabled = true;
		GetComponent<AIBehavior.Unit_CharacterAnimator>().enabled = true;
	}
	
	public virtual void DisableAI()
	{
		aiPathSimple.enabled = false;
		GetComponent<AIBehavior.AstarCharacterController>().enabled = false;
		GetComponent<AIBehavior.Unit_CharacterAnimator>().enabled = false;
	}
	
	
	/// <summary>
	/// tagsChange is a bit mask: Normal sets 3, allowing tags 0 and 1, and PlayerDetected sets 7,
	/// adding tag 2.
	/// </summary>
	public virtual void SetSeekerTag(SeekerTagType seekerType)
	{		
		//Default pathing behavior
		if(seekerType == SeekerTagType.Normal)
		{			
			seeker.traversableTags.tagsChange = 3;
		}
		
		// If player is detected then Seeker tag will be changed to only allow
		// track on the player's blocking material
		if(seekerType == SeekerTagType.PlayerDetected)//Enemy active seeking
		{
			seeker.traversableTags.tagsChange = 7;
		}
	}
	
	
	
	public virtual Vector3 GetPositionAtDistance(float distance)
	{
		// GetNearest snaps the point ahead onto the closest node of the active graph, so the
		// result stays on the graph.
		NNInfo info = AstarPath.active.GetNearest(transform.position + transform.forward * distance);
		return info.clampedPosition;
	}
	
	
	public virtual void OnDeserialized()
	{
		Reset_Status();
		// Rebuilds the object finder's transform cache after a load; fsm must already be set by
		// Init.
		fsm.objectFinder.CacheTransforms();
	}
}
