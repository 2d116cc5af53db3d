/*
 * Delegate type for handlers that receive one PlaygroundEventParticle and return nothing.
 */
namespace ParticlePlayground
{
	public delegate void OnPlaygroundParticle(PlaygroundEventParticle particle);
}
