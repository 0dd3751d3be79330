// Stand-in for the game engine's Resources and its art assets: prefab files under the output's
// Resources/ folder (the format of shared/DESIGN.md, read by PrefabFile) load as assets outside the
// scene; art (Sprite, Texture2D, AudioClip, Font, Material) is never a file and loads as a blank
// placeholder named after its path. Written from what the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		/// <summary>The folder that holds the prefab files.</summary>
		public static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		internal static void ClearCache() { cache.Clear(); }

		internal static bool IsArt(Type type)
		{
			return typeof(Texture).IsAssignableFrom(type) || typeof(Sprite).IsAssignableFrom(type)
				|| typeof(AudioClip).IsAssignableFrom(type) || typeof(Font).IsAssignableFrom(type)
				|| typeof(Material).IsAssignableFrom(type);
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type type)
		{
			if (IsArt(type))
			{
				string key = type.FullName + ":" + path;
				if (!cache.TryGetValue(key, out Object art))
				{
					art = (Object)Activator.CreateInstance(type);
					art.name = path;
					cache[key] = art;
				}
				return art;
			}
			GameObject prefab = LoadPrefab(path);
			if (prefab == null) return null;
			if (typeof(Component).IsAssignableFrom(type)) return prefab.GetComponent(type);
			return type.IsInstanceOfType(prefab) ? prefab : null;
		}

		static GameObject LoadPrefab(string path)
		{
			if (cache.TryGetValue(path, out Object found)) return (GameObject)found;
			string file = Path.Combine(Folder, path + ".json");
			if (!File.Exists(file)) return null;
			GameObject prefab = PrefabFile.LoadAsset(file);
			cache[path] = prefab;
			return prefab;
		}

		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }

		public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }

		public static Object[] LoadAll(string path, Type type)
		{
			string dir = Path.Combine(Folder, path);
			if (!Directory.Exists(dir)) return new Object[0];
			return Directory.GetFiles(dir, "*.json").OrderBy(f => f, StringComparer.Ordinal)
				.Select(f => Load(Path.Combine(path, Path.GetFileNameWithoutExtension(f)).Replace('\\', '/'), type))
				.Where(o => o != null).ToArray();
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

		public static void UnloadAsset(Object assetToUnload) { }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
	}

	// ---- art placeholders ----

	public partial class Texture : Object
	{
		public int width = 1;
		public int height = 1;
	}

	public partial class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public partial class Sprite : Object
	{
		public Texture2D texture = new Texture2D();
	}

	public partial class Font : Object { }

	public partial class Material : Object { }

	public partial class AudioClip : Object
	{
		public float length;
	}
}
