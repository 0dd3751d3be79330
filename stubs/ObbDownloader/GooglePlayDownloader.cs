// Stand-in for the expansion-file plugin (GooglePlayDownloader): the expansion path is the folder "obb"
// under the data folder, and the main expansion file is a "main.<version>.<package>.obb" file in it, or
// none. Written from what the game's scripts call.
using System;
using System.IO;
using UnityEngine;

public static class GooglePlayDownloader
{
	/// <summary>The folder that holds the expansion files (made when missing, as the device's storage would have it).</summary>
	public static string GetExpansionFilePath()
	{
		string path = Path.Combine(Application.persistentDataPath, "obb");
		Directory.CreateDirectory(path);
		return path;
	}

	/// <summary>The full path of the main expansion file in that folder, or null when there is none.</summary>
	public static string GetMainOBBPath(string expansionFilePath)
	{
		if (expansionFilePath == null || !Directory.Exists(expansionFilePath)) return null;
		string[] files = Directory.GetFiles(expansionFilePath, "main.*.obb");
		if (files.Length == 0) return null;
		Array.Sort(files, StringComparer.Ordinal);
		return files[files.Length - 1];
	}
}
