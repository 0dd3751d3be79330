// Stand-in for the game engine's particle systems (the current one and the legacy emitter): their
// settings and emitting state as plain values; no particles are made. Written from what the game's
// scripts call.
namespace UnityEngine
{
	public partial class ParticleSystem : Component
	{
		public float startSize = 1f;
		public float startSpeed = 5f;
		public float startLifetime = 5f;
		public bool enableEmission = true;
		/// <summary>Whether the system runs: it starts when it plays on awake and Stop ends it.</summary>
		bool playing = true;

		public void Stop() { playing = false; }
	}

	/// <summary>The legacy particle emitter.</summary>
	public partial class ParticleEmitter : Component
	{
		public bool emit = true;
	}
}
