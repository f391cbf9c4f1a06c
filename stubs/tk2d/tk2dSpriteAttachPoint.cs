// Stand-in for 2D Toolkit's tk2dSpriteAttachPoint (tk2d is not available here): the list of attach point transforms.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteAttachPoint : MonoBehaviour
{
	public List<Transform> attachPoints = new List<Transform>();
}
