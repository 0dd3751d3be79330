using UnityEngine;

/// <summary>
/// The main menu's Google Play button: shows through its ButtonSelectable whether the player is signed
/// in to Play Games. GooglePlayHandler notifies it after every sign-in attempt, failed or not, so it
/// reads the real state itself.
/// </summary>
[RequireComponent(typeof(ButtonSelectable))]
public class ActiveGooglePlayButton : MonoBehaviour
{
	private void Start()
	{
		OnPlayerAutchenticated();
	}

	public void OnPlayerAutchenticated()
	{
		GetComponent<ButtonSelectable>().Selected = Social.localUser.authenticated;
	}
}
