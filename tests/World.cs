using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Reflection;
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
		// Each test talks to a game server of its own, fresh, on a free port.
		GameServer.GameServerHost.Stop();
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", GameServer.GameServerHost.Start());
		FreshProcess();
		Host.Program.Boot();
	}

	static List<KeyValuePair<FieldInfo, Func<object>>> statics;

	/// <summary>
	/// The game's static state starts as in a new process: each static field gets back the value its
	/// initialiser gave it (a new empty collection where it began with one).
	/// </summary>
	static void FreshProcess()
	{
		if (statics == null)
		{
			statics = new List<KeyValuePair<FieldInfo, Func<object>>>();
			foreach (Type type in typeof(PlayerAccount).Assembly.GetTypes())
			{
				if (type.ContainsGenericParameters) continue;
				RuntimeHelpers.RunClassConstructor(type.TypeHandle);
				foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsLiteral || f.IsInitOnly) continue;
					object first = f.GetValue(null);
					Type t = first?.GetType();
					Func<object> again = first is ICollection c && c.Count == 0 ? () => Activator.CreateInstance(t) : () => first;
					statics.Add(new KeyValuePair<FieldInfo, Func<object>>(f, again));
				}
			}
		}
		foreach (var s in statics) s.Key.SetValue(null, s.Value());
	}

	/// <summary>Scene files come from the folder of that name under tests/Scenes.</summary>
	protected static void UseScenes(string folder)
	{
		Environment.SetEnvironmentVariable("GAME_SCENES", Path.Combine(AppContext.BaseDirectory, "Scenes", folder));
	}

	protected static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	/// <summary>What the game and the server log while the action runs.</summary>
	protected static string Logged(Action action)
	{
		TextWriter old = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try { action(); }
		finally { Console.SetOut(old); }
		return log.ToString();
	}

	/// <summary>Runs frames for the given seconds of game time.</summary>
	protected static void Wait(float seconds) { EngineLoop.Run(seconds); }

	protected static void Frames(int n) { for (int i = 0; i < n; i++) EngineLoop.Step(); }

	/// <summary>Ends the run and starts the game again on the same data folder.</summary>
	protected void Restart()
	{
		PlayerPrefs.Save();
		EngineLoop.Reset();
		FreshProcess();
		Host.Program.Boot();
	}

	public void Dispose()
	{
		EngineLoop.Reset();
		try { Directory.Delete(DataDir, true); } catch (IOException) { }
	}
}
