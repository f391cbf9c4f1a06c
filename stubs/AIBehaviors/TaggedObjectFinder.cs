// Stand-in for AI Behaviors Made Easy's TaggedObjectFinder and AIAnimationState(s) (not available here): the objects an agent
// looks for (by tag) and the animation states it can hand to its animation callback.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AIBehavior
{
	[Serializable]
	public class TaggedObjectFinder
	{
		public string[] tags = { "Player" };
		[SerializeField] Transform[] cachedTransforms;

		public void CacheTransforms()
		{
			var found = new List<Transform>();
			foreach (string tag in tags)
				foreach (GameObject go in GameObject.FindGameObjectsWithTag(tag)) found.Add(go.transform);
			cachedTransforms = found.ToArray();
		}

		// The cached objects still alive; looks again when none are.
		public Transform[] GetTransforms()
		{
			if (cachedTransforms == null || !Array.Exists(cachedTransforms, t => t != null)) CacheTransforms();
			return Array.FindAll(cachedTransforms, t => t != null);
		}
	}

	[Serializable]
	public class AIAnimationState
	{
		public string name = "";
	}

	[Serializable]
	public class AIAnimationStates
	{
		public AIAnimationState[] states = new AIAnimationState[0];

		public AIAnimationState GetStateWithName(string stateName) { return Array.Find(states, s => s != null && s.name == stateName); }
	}
}
