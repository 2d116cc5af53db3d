// Stand-in for ParticlePlayground.PlaygroundEventParticle (the Particle Playground package), written for this
// project's stand-in engine: the particle the project's OnPlaygroundParticle delegate receives. The scripts read
// none of its members.
namespace ParticlePlayground
{
	public class PlaygroundEventParticle
	{
	}
}
