// Stand-in for the game engine's AudioSource: the clip and settings as plain state and whether it is
// playing (a clip plays for its length, or on and on when looping); no sound is made. Written from what
// the game's scripts call.
namespace UnityEngine
{
	public partial class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool mute;
		public bool loop;
		public bool playOnAwake = true;

		float startedAt = -1f;

		public bool isPlaying
		{
			get { return startedAt >= 0f && clip != null && (loop || Time.unscaledTime - startedAt < clip.length); }
		}

		public void Play() { startedAt = Time.unscaledTime; }

		/// <summary>A sound laid over whatever the source plays; it leaves the source's own state alone.</summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) { }

		// The engine starts a source that plays on awake once it becomes active and enabled.
		void OnEnable()
		{
			if (playOnAwake && clip != null) Play();
		}
	}
}
