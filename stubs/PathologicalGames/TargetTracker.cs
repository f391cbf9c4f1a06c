// Stand-in for TargetPRO's TargetTracker and its Perimeter (PathologicalGames, not available here): hold the tracked targets.
using UnityEngine;

namespace PathologicalGames
{
	public class TargetTracker : MonoBehaviour
	{
		public TargetList targets = new TargetList();
		public Perimeter perimeter;

		void Awake()
		{
			if (perimeter != null) return;
			var go = new GameObject(name + "_Perimeter");
			go.transform.SetParent(transform, false);
			perimeter = go.AddComponent<Perimeter>();
		}
	}

	public class Perimeter : MonoBehaviour
	{
		public TargetList targets = new TargetList();

		public void Clear() { targets.Clear(); }
	}
}
