// Stand-in for Particle Playground's PlaygroundParticlesC: a particle system component with an
// emit switch.
using UnityEngine;

namespace ParticlePlayground
{
	public class PlaygroundParticlesC : MonoBehaviour
	{
		public bool emit;
	}
}
