using UnityEngine;

/// <summary>
/// Provides functionality for enhancing the loading screen, and adding a loading screen when we switch 
/// from one scene to another via Application.LoadLevel().
/// </summary>
public static class LoadingUtils
{
	/// <summary>
	/// Displays the loading screen and loads the level.
	/// </summary>
	/// <param name='LevelName'>
	/// The name of the level to load.
	/// </param>
	public static void LoadLevel(string LevelName)
	{
		// Display our loading screen gui
		GameObject.Instantiate(Resources.Load("Loading/loadingScreen"));
		// The loading screen is spawned first so it shows while the level loads. It is destroyed
		// with the old scene unless its prefab keeps itself alive.
		Application.LoadLevel(LevelName);
	}
	
	/// <summary>
	/// Loads a level by it's index, and displays a loading screen in intermission.
	/// </summary>
	/// <param name='LevelIndex'>
	/// The index of the level to load.
	/// </param>
	public static void LoadLevel(int LevelIndex)
	{
		// Display our loading screen gui
		GameObject.Instantiate(Resources.Load("Loading/loadingScreen"));
		Application.LoadLevel(LevelIndex);
	}
}
