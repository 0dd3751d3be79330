// The start: does the game engine's part and no more. It sets the build list, points the web calls at
// the game-server stand-in, creates what the engine would load first (the kept account and service
// objects and the landing scene), then reads typed commands from standard input, one a line, and steps
// frames between them (see README for the commands).
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		/// <summary>Scene names by build index.</summary>
		public static readonly string[] Scenes = { "Landing", "Hangar", "Shop", "Tutorial", "Credits", "Asteroids", "Waterworld", "Metropolis", "Splash", "LevelTest" };

		/// <summary>
		/// Returns 0 whether the loop ends on "quit", on a quit request or at the end of input.
		/// Blank lines and lines starting with "#" are skipped without stepping a frame. For a
		/// failed command, the error printed is the inner exception's message when reflection
		/// wrapped it.
		/// </summary>
		public static int Main(string[] args)
		{
			Boot();
			string line;
			while (!Application.quitRequested && (line = Console.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				if (line == "quit") break;
				try { Run(line); }
				catch (Exception e) { Console.WriteLine("Error: " + line + ": " + ((e as TargetInvocationException)?.InnerException ?? e).Message); }
				// One frame is stepped after every command, including one that threw.
				EngineLoop.Step();
			}
			PlayerPrefs.Save();
			return 0;
		}

		/// <summary>Creates what the engine loads first, each once its class is in the build.</summary>
		public static void Boot()
		{
			// The assembly is loaded before any class lookup. Kept and StaticCall skip every class
			// that FindType does not return.
			Assembly.Load("Game");
			// Number parsing and printing below then use "." as the decimal point whatever the
			// machine's locale.
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			EngineLoop.BuildScenes = Scenes;
			// A preset server URL is kept; only an unset or empty variable gets the address
			// returned by the local server's Start.
			if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER_URL")))
				Environment.SetEnvironmentVariable("GAME_SERVER_URL", GameServer.GameServerHost.Start());
			EngineLoop.Reset();
			GameObject account = Kept("PlayerAccount", "PlayerAccount", "JobOwnerAccount", "CurrencyOwnerAccount", "ShipOwnerAccount", "ResourceStorageOwnerAccount");
			// When this type is found, Kept has already added it to the account, so GetComponent
			// returns that component.
			Type storage = EngineLoop.FindType("ResourceStorageOwnerAccount");
			if (storage != null)
			{
				// The storage's capacities as the account's prefab would set them: 100, and 50 more a capacity upgrade.
				storage.GetField("BaseResourceCapacity").SetValue(account.GetComponent(storage), 100);
				storage.GetField("ResourceCapacityPerUpgrade").SetValue(account.GetComponent(storage), 50);
			}
			GameObject services = Kept("Services", "DontDestroyOnLoad", "WebConnection", "GooglePlayHandler", "SoomlaProfileInit", "APKVersionCheck", "AdService", "GoogleAnalyticsV3");
			services.tag = "Adservice";
			Type versionCheck = EngineLoop.FindType("APKVersionCheck");
			// The popup resource is loaded as the PopupGUI type, and only when APKVersionCheck
			// exists.
			if (versionCheck != null) versionCheck.GetField("NotificationPopupPrefab").SetValue(services.GetComponent(versionCheck), Resources.Load("notificationPopup", EngineLoop.FindType("PopupGUI")));
			StaticCall("ShopScreenGUI", "InitializeStore");
			// The splash screen's part before the first level: the saved music and sound settings.
			StaticCall("AudioOptions", "InitializeAudioOptions");
			string dir = Environment.GetEnvironmentVariable("GAME_SCENES");
			// Scenes[0] is "Landing", so this loads "Landing.json" from the GAME_SCENES folder
			// when that file exists.
			if (!string.IsNullOrEmpty(dir) && File.Exists(Path.Combine(dir, Scenes[0] + ".json")))
				PrefabFile.LoadIntoScene(Path.Combine(dir, Scenes[0] + ".json"));
			// With no name, this object is called "LandingScene" and is not kept across scene
			// loads.
			Kept(null, "LandingScene");
			EngineLoop.Step();
		}

		/// <summary>
		/// A null name gives the object its first class's name and skips DontDestroyOnLoad.
		/// </summary>
		static GameObject Kept(string name, params string[] classes)
		{
			var go = new GameObject(name ?? classes[0]);
			foreach (string c in classes)
			{
				Type t = EngineLoop.FindType(c);
				if (t != null) go.AddComponent(t);
			}
			if (name != null) UnityEngine.Object.DontDestroyOnLoad(go);
			return go;
		}

		static void StaticCall(string type, string method)
		{
			// Only a public static method with this name is invoked, with no arguments; a missing
			// type or method does nothing.
			MethodInfo m = EngineLoop.FindType(type)?.GetMethod(method, BindingFlags.Public | BindingFlags.Static);
			if (m != null) m.Invoke(null, null);
		}

		// ---- typed commands ----

		public static void Run(string line)
		{
			// The loop has already trimmed the line and rejected empty ones, so words[0] exists.
			// rest is everything after the command word; for "set A.b 1 2 3" it is "A.b 1 2 3".
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			string rest = line.Substring(words[0].Length).Trim();
			switch (words[0])
			{
				case "load": PrefabFile.LoadIntoScene(rest); break;
				case "scene": Application.LoadLevel(rest); break;
				case "wait": EngineLoop.Run(float.Parse(rest, CultureInfo.InvariantCulture)); break;
				case "frames": for (int i = int.Parse(rest); i > 0; i--) EngineLoop.Step(); break;
				// Arguments are single words, so an argument cannot contain a space.
				case "call": Call(words[1], words.Skip(2).ToArray()); break;
				// The value is the rest of the line, so "set A.pos 1 2 3" passes "1 2 3" whole.
				case "set": Set(words[1], rest.Substring(words[1].Length).Trim()); break;
				case "print": Console.WriteLine(words[1] + " = " + Show(Get(words[1]))); break;
				case "key": HostInput.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true)); break;
				case "touch": HostInput.TouchAt(Number(words[1]), Number(words[2]), words.Length > 3 ? int.Parse(words[3]) : 1); break;
				case "gui": HostInput.PressGUI(rest); break;
				default: throw new ArgumentException("unknown command '" + words[0] + "'");
			}
		}

		static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

		/// <summary>Splits "A.B.member.member" into the longest type name and the members after it.</summary>
		static object Target(string path, out string[] members)
		{
			string[] parts = path.Split('.');
			string missing = null;
			// Prefixes are tried from longest to shortest and stop at one part, so at least one
			// member always remains.
			for (int n = parts.Length - 1; n >= 1; n--)
			{
				string head = string.Join(".", parts.Take(n));
				string objectName = null;
				int at = head.IndexOf('@');
				if (at >= 0) { objectName = head.Substring(at + 1); head = head.Substring(0, at); }
				Type type = EngineLoop.FindType(head);
				if (type == null) continue;
				members = parts.Skip(n).ToArray();
				// Plain .NET types, and Unity types whose first member is static, are returned as
				// the Type itself.
				if (!typeof(UnityEngine.Object).IsAssignableFrom(type) || IsStatic(type, members[0]))
					return type;
				// The first object of the type with the given name is used, or the first of any
				// name when no "@" is given.
				UnityEngine.Object found = UnityEngine.Object.FindObjectsOfType(type)
					.FirstOrDefault(o => objectName == null || o.name == objectName);
				if (found != null) return found;
				// When no object is found, a shorter prefix is still tried; this message is thrown
				// only if none succeeds.
				missing = "no active " + head + (objectName != null ? " on " + objectName : "");
			}
			throw new ArgumentException(missing ?? "no type in '" + path + "'");
		}

		static bool IsStatic(Type type, string member)
		{
			const BindingFlags flags = BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy;
			return type.GetMethods(flags).Any(m => m.Name == member) || type.GetField(member, flags) != null || type.GetProperty(member, flags) != null;
		}

		/// <summary>
		/// Each member except the last is read through Member. The last member names the method,
		/// which must match the target's static-ness. The first overload whose required and total
		/// parameter counts bracket the argument count is chosen. For M(int a, int b = 2) with args
		/// ["5"], it is called as M(5, 2).
		/// </summary>
		static void Call(string path, string[] args)
		{
			object target = Target(path, out string[] members);
			for (int i = 0; i < members.Length - 1; i++) target = Member(target, members[i]);
			Type type = target as Type ?? target.GetType();
			bool isStatic = target is Type;
			string name = members[members.Length - 1];
			MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy)
				.Where(m => m.Name == name && m.IsStatic == isStatic)
				.FirstOrDefault(m => args.Length <= m.GetParameters().Length && m.GetParameters().Skip(args.Length).All(p => p.IsOptional) && args.Length >= m.GetParameters().Count(p => !p.IsOptional));
			if (method == null) throw new ArgumentException("no method " + name + " taking " + args.Length + " arguments on " + type.Name);
			ParameterInfo[] ps = method.GetParameters();
			object[] values = ps.Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.DefaultValue).ToArray();
			object result = method.Invoke(isStatic ? null : target, values);
			// An IEnumerator returned on a MonoBehaviour is started as a coroutine rather than
			// printed. Static results print.
			if (result is IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
			else if (method.ReturnType != typeof(void)) Console.WriteLine(path + " => " + Show(result));
		}

		static object Get(string path)
		{
			object target = Target(path, out string[] members);
			foreach (string m in members) target = Member(target, m);
			return target;
		}

		static void Set(string path, string value)
		{
			object target = Target(path, out string[] members);
			SetPath(target, members, 0, value);
		}

		/// <summary>
		/// Member returns a boxed copy of a struct, so a changed struct is written back to its
		/// parent. For "set A.offset.x 3", x is set on the copy of offset, and the copy is then
		/// assigned to offset.
		/// </summary>
		static object SetPath(object target, string[] members, int i, string value)
		{
			if (i == members.Length - 1)
			{
				Assign(target, members[i], value);
				return target;
			}
			object child = SetPath(Member(target, members[i]), members, i + 1, value);
			if (child != null && child.GetType().IsValueType) Assign(target, members[i], child);
			return target;
		}

		/// <summary>
		/// Reading reaches non-public members; Assign only writes public ones.
		/// </summary>
		const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;

		/// <summary>
		/// Fields are checked before properties. A Type target reads static members.
		/// </summary>
		static object Member(object target, string name)
		{
			Type type = target as Type ?? target.GetType();
			object instance = target is Type ? null : target;
			FieldInfo f = type.GetField(name, Any);
			if (f != null) return f.GetValue(instance);
			PropertyInfo p = type.GetProperty(name, Any);
			if (p != null) return p.GetValue(instance);
			throw new ArgumentException("no member " + name + " on " + type.Name);
		}

		/// <summary>Sets a public member only: what the game keeps private (such as the store's billing switch) stays out of reach.</summary>
		static void Assign(object target, string name, object value)
		{
			Type type = target as Type ?? target.GetType();
			object instance = target is Type ? null : target;
			const BindingFlags Public = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;
			FieldInfo f = type.GetField(name, Public);
			// Strings are converted to the member's type; structs passed back by SetPath are
			// assigned as they are.
			if (f != null) { f.SetValue(instance, value is string s ? Convert(s, f.FieldType) : value); return; }
			PropertyInfo p = type.GetProperty(name, Public);
			if (p != null) { p.SetValue(instance, value is string s ? Convert(s, p.PropertyType) : value); return; }
			throw new ArgumentException("no member " + name + " on " + type.Name);
		}

		static object Convert(string text, Type type)
		{
			if (type == typeof(string) || type == typeof(object)) return text;
			if (type.IsEnum) return Enum.Parse(type, text, true);
			if (type == typeof(bool)) return bool.Parse(text);
			if (type == typeof(Vector3))
			{
				// "1, 2,3" and "1 2 3" both give (1, 2, 3); fewer than three numbers throws.
				float[] a = text.Split(',', ' ').Where(s => s.Length > 0).Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
				return new Vector3(a[0], a[1], a[2]);
			}
			// A nullable type is converted to its underlying type, so "5" for int? gives 5.
			return System.Convert.ChangeType(text, Nullable.GetUnderlyingType(type) ?? type, CultureInfo.InvariantCulture);
		}

		static string Show(object value)
		{
			if (value == null) return "null";
			// Strings are tested before IEnumerable, so they print as text and not as a list of
			// characters.
			if (value is string s) return s;
			if (value is IEnumerable e && !(value is UnityEngine.Object))
				return "[" + string.Join(", ", e.Cast<object>().Select(Show)) + "]";
			if (value is IFormattable f) return f.ToString(null, CultureInfo.InvariantCulture);
			return value.ToString();
		}
	}
}
