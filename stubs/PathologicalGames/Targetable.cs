// Stand-in for TargetPRO's Targetable, Target, TargetList and HitEffectList (PathologicalGames, not available here): a hit calls the delegates added to the Targetable.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public struct Target
	{
		public Transform transform;
	}

	[Serializable]
	public class TargetList : List<Target> { }

	public struct HitEffect { }

	[Serializable]
	public class HitEffectList : List<HitEffect> { }

	public class Targetable : MonoBehaviour
	{
		public delegate void OnHitDelegate(HitEffectList effects, Target target);
		OnHitDelegate onHitDelegates;

		public void AddOnHitDelegate(OnHitDelegate del) { onHitDelegates += del; }

		// What a projectile (or the host) calls when it hits this target.
		public void OnHit(HitEffectList effects, Target target)
		{
			if (onHitDelegates != null) onHitDelegates(effects, target);
		}
	}
}
