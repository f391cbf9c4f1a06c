/*
 * Each frame after animation, clamps this object's local Z rotation to within 60 degrees either
 * side of zero, and zeroes its X and Y rotation.
 */
using UnityEngine;
using PathologicalGames;
using Pathfinding;
using Velvelin;

public class ConstraintHeadRotation : MonoBehaviour
{
	float angle;
	
	void LateUpdate ()
	{
		angle = transform.localEulerAngles.z;
		
		if( angle < 180 )
		{
			if(angle > 60)
			{
				angle = 60;
			}
		}
		else
		{
			if(angle < 300)
			{
				angle = 300;
			}
		}

		transform.localRotation = Quaternion.Euler(new Vector3(0,0,angle));
	}
}
