// Stand-in for Particle Playground's PlaygroundParticlesC (Particle Playground is not available here): keeps
// the settings the scripts set and emits nothing.
using UnityEngine;

namespace ParticlePlayground
{
	public class PlaygroundParticlesC : MonoBehaviour
	{
		public int particleCount;
		public bool loop = true;
		public float turbulenceScale;
		public float turbulenceTimeScale;
	}
}
