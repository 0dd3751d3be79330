using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the start program does, in a data folder of the test's own (and a scene folder
/// under tests/Scenes), and steps its frames.
/// </summary>
public abstract class World : IDisposable
{
	protected readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	protected World()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
		Environment.SetEnvironmentVariable("GAME_SCENES", Path.Combine(AppContext.BaseDirectory, "Scenes"));
		Host.Program.Boot();
	}

	/// <summary>Runs frames for the given seconds of game time.</summary>
	protected static void Wait(float seconds) { EngineLoop.Run(seconds); }

	protected static void Frames(int n) { for (int i = 0; i < n; i++) EngineLoop.Step(); }

	/// <summary>Ends the run and starts the game again on the same data folder.</summary>
	protected void Restart()
	{
		PlayerPrefs.Save();
		EngineLoop.Reset();
		Host.Program.Boot();
	}

	public void Dispose()
	{
		EngineLoop.Reset();
		try { Directory.Delete(DataDir, true); } catch (IOException) { }
	}
}
