// Stand-in for Particle Playground's BRUSHDETAILC: the detail level of a paint brush (the game
// only stores one, so no levels are named).
namespace ParticlePlayground
{
	public enum BRUSHDETAILC
	{
	}
}
