using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// The game's own save: a static key/value store of ints, floats, strings and flags, kept in a JSON
/// file under the data folder. SetEntry changes only the store in memory until Save writes the file;
/// Load reads it back (as after a cloud sign-in).
/// </summary>
public static class CustomPlayerPrefs
{
	const string FileName = "CustomPlayerPrefs.json";

	static Dictionary<string, JsonElement> _Entries;
	static string _LoadedFrom;

	/// <summary>The entries, read from the file on first use and again when the data folder changes.</summary>
	static Dictionary<string, JsonElement> Entries
	{
		get
		{
			if (_Entries == null || _LoadedFrom != FilePath)
			{
				Load();
			}
			return _Entries;
		}
	}

	static string FilePath
	{
		get { return Path.Combine(Application.persistentDataPath, FileName); }
	}

	public static void SetEntry(string Key, int Value) { Entries[Key] = JsonSerializer.SerializeToElement(Value); }
	public static void SetEntry(string Key, float Value) { Entries[Key] = JsonSerializer.SerializeToElement(Value); }
	public static void SetEntry(string Key, string Value) { Entries[Key] = JsonSerializer.SerializeToElement(Value); }
	public static void SetEntry(string Key, bool Value) { Entries[Key] = JsonSerializer.SerializeToElement(Value); }

	public static int GetInt(string Key, int DefaultValue)
	{
		JsonElement e;
		int value;
		return Entries.TryGetValue(Key, out e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out value) ? value : DefaultValue;
	}

	public static float GetFloat(string Key, float DefaultValue)
	{
		JsonElement e;
		return Entries.TryGetValue(Key, out e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : DefaultValue;
	}

	public static string GetString(string Key, string DefaultValue)
	{
		JsonElement e;
		return Entries.TryGetValue(Key, out e) && e.ValueKind == JsonValueKind.String ? e.GetString() : DefaultValue;
	}

	public static bool GetBool(string Key, bool DefaultValue)
	{
		JsonElement e;
		if (!Entries.TryGetValue(Key, out e)) return DefaultValue;
		if (e.ValueKind == JsonValueKind.True) return true;
		if (e.ValueKind == JsonValueKind.False) return false;
		return DefaultValue;
	}

	/// <summary>The entry read as the given type; the type's default when the key is missing.</summary>
	public static T GetEntry<T>(string Key)
	{
		JsonElement e;
		return Entries.TryGetValue(Key, out e) ? e.Deserialize<T>() : default(T);
	}

	public static void DeleteKey(string Key)
	{
		Entries.Remove(Key);
	}

	/// <summary>Writes every entry to the file.</summary>
	public static void Save()
	{
		File.WriteAllText(FilePath, JsonSerializer.Serialize(Entries));
	}

	/// <summary>Reads the entries back from the file; what was not saved is gone.</summary>
	public static void Load()
	{
		string file = FilePath;
		_LoadedFrom = file;
		_Entries = File.Exists(file)
			? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file))
			: new Dictionary<string, JsonElement>();
	}

	/// <summary>A span of time as a countdown: "1d 02:03:04", or "02:03:04" under a day.</summary>
	public static string TimeSpanToString(TimeSpan Span)
	{
		string clock = string.Format("{0:00}:{1:00}:{2:00}", Span.Hours, Span.Minutes, Span.Seconds);
		return Span.Days > 0 ? Span.Days + "d " + clock : clock;
	}
}
