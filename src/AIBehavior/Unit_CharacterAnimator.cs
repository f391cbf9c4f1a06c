/*
 * Base for humanoid movement and animation; both virtual hooks have empty bodies, so calling them
 * here has no effect.
 */
using UnityEngine;

namespace AIBehavior
{
	//Humanoid Character movement and Animation
	public class Unit_CharacterAnimator : MonoBehaviour
	{
		public virtual void OnAnimationState(AIAnimationState animState)
		{
			
		}
		
		public virtual void FixedUpdate()
		{
			
		}
	}
}
