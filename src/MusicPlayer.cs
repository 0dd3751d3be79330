using UnityEngine;

/// <summary>
/// Attached to the special scenes (asteroids, waterworld, metropolis) to establish a tense/gameplay
/// feeling by providing music that hurries the player along and makes them more intense when the game gets faster.
/// </summary>
public class MusicPlayer : MonoBehaviour
{
	public AudioClip Music;

	/// <summary>
	/// Requests to play music by the AudioManager.
	/// </summary>
	void Start() 
	{
		// Scenes with no clip assigned leave whatever music is current untouched.
		if(this.Music != null)
		{
			AudioManager.AudioManagerRef.RequestPlayMusic(this.Music);
		}
	}
}
