// Stand-in for TargetPRO's FireController (PathologicalGames, not available here): keeps its firing settings and counts its interval down while enabled.
using UnityEngine;

namespace PathologicalGames
{
	public class FireController : MonoBehaviour
	{
		public float interval = 1f;
		public float fireIntervalCounter;
		public bool canFire;
		public Transform emitter;
		public Vector3 sourcePos;

		void Update()
		{
			if (fireIntervalCounter > 0f) fireIntervalCounter -= Time.deltaTime;
		}
	}
}
