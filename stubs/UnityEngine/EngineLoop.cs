// Stand-in for the game engine's player loop: the scene's objects, the lifecycle calls (Awake, OnEnable,
// Start, Update, LateUpdate, OnDisable, OnDestroy, OnLevelWasLoaded), coroutines, Invoke, Destroy at the
// end of the frame and scene loads. The start program (host/) and the tests drive it one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		/// <summary>The length of one frame that the start steps, in seconds.</summary>
		public const float FrameLength = 1f / 30f;

		/// <summary>The build list: scene names by index, as Application.LoadLevel knows them.</summary>
		public static string[] BuildScenes = new string[0];

		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static object pendingLevel;

		// Parts of the engine that take a turn in each frame (input, physics, the immediate-mode GUI).
		internal static event Action BeforeUpdate;
		internal static event Action AfterLateUpdate;
		internal static event Action GUIPhase;
		internal static event Action FrameEnd;
		internal static event Action Resetting;

		class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float time;
			public float repeat;
		}

		static readonly object NextFrame = new object();
		static readonly object EndOfFrame = new object();
		/// <summary>The end of a later frame: what WaitForEndOfFrame yielded at the end of a frame waits for.</summary>
		sealed class EndOfFrameOf { public int frame; }
		static bool inEndOfFrame;

		// ---- the scene ----

		internal static IEnumerable<GameObject> SceneObjects() { return scene.Where(g => !g.destroyed).ToList(); }

		internal static IEnumerable<Object> FindObjects(Type type)
		{
			foreach (GameObject go in SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) yield return go;
				foreach (Component c in go.components.ToList())
					if (type.IsInstanceOfType(c) && c) yield return c;
			}
		}

		internal static void AddToScene(GameObject root)
		{
			var added = new List<GameObject>();
			foreach (GameObject go in root.transform.SelfAndDescendants())
			{
				if (go.inScene) continue;
				go.isAsset = false;
				go.inScene = true;
				scene.Add(go);
				added.Add(go);
			}
			Activate(added.Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList());
		}

		internal static void Activate(List<Component> list)
		{
			foreach (Component c in list)
			{
				if (!c || !c.gameObject.activeInHierarchy) continue;
				if (!c.awoken)
				{
					c.awoken = true;
					if (c is MonoBehaviour) Call(c, "Awake");
				}
				if (c is Behaviour b && b.enabled && c)
					Call(c, "OnEnable");
			}
		}

		internal static void Deactivate(List<Component> list)
		{
			foreach (Component c in list)
			{
				if (c is MonoBehaviour mb) StopCoroutines(mb, x => true);
				if (c is Behaviour b && b.enabled && c.awoken && c) Call(c, "OnDisable");
			}
		}

		internal static void EnabledChanged(Behaviour b, bool enabled)
		{
			if (!b.awoken) return;
			Call(b, enabled ? "OnEnable" : "OnDisable");
		}

		internal static void HierarchyActiveChanged(GameObject go, bool wasActive)
		{
			bool now = go.activeInHierarchy;
			if (now == wasActive) return;
			List<Component> all = go.SubtreeBehaviours().Where(c => c.gameObject.activeSelf).ToList();
			if (now) Activate(all); else Deactivate(all);
		}

		// ---- reflection helpers ----

		internal static MethodInfo FindMessage(Type type, string name, object arg)
		{
			string key = type.FullName + "." + name + "/" + (arg == null ? "-" : arg.GetType().FullName);
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 0 || (ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))))
					{
						found = m;
						if (ps.Length == 1 || arg == null) break;
					}
				}
			methods[key] = found;
			return found;
		}

		internal static object Call(Component target, string name, object arg = null)
		{
			MethodInfo m = FindMessage(target.GetType(), name, arg);
			if (m == null) return null;
			try
			{
				object result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
				if (result is IEnumerator routine && target is MonoBehaviour mb && mb.gameObject.activeInHierarchy)
					StartCoroutine(mb, routine, null);
				return result;
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		/// <summary>Finds a type by its name (namespace-qualified, or short for the game's and the engine's classes).</summary>
		public static Type FindType(string name)
		{
			Type exact = null, global = null, engine = null;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
				foreach (Type t in types)
				{
					if (t.FullName == name) exact = t;
					else if (t.Name == name && t.Namespace == null) global = t;
					else if (t.Name == name && t.Namespace != null && t.Namespace.StartsWith("UnityEngine")) engine = engine ?? t;
				}
			}
			return exact ?? global ?? engine;
		}

		// ---- coroutines and Invoke ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			var c = new Coroutine(owner, routine, methodName);
			Advance(c);
			if (!c.finished) coroutines.Add(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in coroutines.Where(c => ReferenceEquals(c.owner, owner) && which(c)).ToList())
			{
				c.finished = true;
				coroutines.Remove(c);
			}
		}

		static void Advance(Coroutine c)
		{
			while (!c.finished)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogException(e);
					c.finished = true;
					break;
				}
				if (c.finished) break;
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) c.finished = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested && !(y is Coroutine))
				{
					c.stack.Push(nested);
					continue;
				}
				if (y is WaitForSeconds w) c.waitingFor = Time.time + w.seconds;
				else if (y is WaitForEndOfFrame) c.waitingFor = inEndOfFrame ? (object)new EndOfFrameOf { frame = Time.frameCount + 1 } : EndOfFrame;
				else if (y is Coroutine other) c.waitingFor = other;
				else c.waitingFor = Time.frameCount + 1;
				return;
			}
		}

		static bool Ready(Coroutine c, bool endOfFrame)
		{
			object w = c.waitingFor;
			if (w == EndOfFrame) return endOfFrame;
			if (w is EndOfFrameOf later) return endOfFrame && Time.frameCount >= later.frame;
			if (endOfFrame) return false;
			if (w is float t) return Time.time >= t;
			if (w is int frame) return Time.frameCount >= frame;
			if (w is Coroutine other) return other.finished;
			return true;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			inEndOfFrame = endOfFrame;
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.finished) continue;
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.finished = true; continue; }
				if (Ready(c, endOfFrame)) Advance(c);
			}
			coroutines.RemoveAll(c => c.finished);
			inEndOfFrame = false;
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
		{
			invokes.Add(new Invocation { owner = owner, method = method, time = Time.time + delay, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(i => ReferenceEquals(i.owner, owner) && (method == null || i.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return invokes.Any(i => ReferenceEquals(i.owner, owner) && (method == null || i.method == method));
		}

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToList())
			{
				if (!i.owner) { invokes.Remove(i); continue; }
				if (Time.time < i.time || !i.owner.gameObject.activeInHierarchy) continue;
				if (i.repeat > 0f) i.time += i.repeat; else invokes.Remove(i);
				Call(i.owner, i.method);
			}
		}

		// ---- destroy ----

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				List<GameObject> all = go.transform.SelfAndDescendants().ToList();
				Deactivate(all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList());
				foreach (Component c in all.SelectMany(g => g.components).ToList())
					if (c.awoken && c is MonoBehaviour) Call(c, "OnDestroy");
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				foreach (GameObject g in all)
				{
					foreach (Component c in g.components) ForgetComponent(c);
					g.destroyed = true;
					scene.Remove(g);
				}
			}
			else if (obj is Component comp)
			{
				if (comp is Transform) { DestroyNow(comp.gameObject); return; }
				if (comp.gameObject.activeInHierarchy) Deactivate(new List<Component> { comp });
				if (comp.awoken && comp is MonoBehaviour) Call(comp, "OnDestroy");
				comp.gameObject.components.Remove(comp);
				ForgetComponent(comp);
			}
			else
				obj.destroyed = true;
		}

		static void ForgetComponent(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour mb)
			{
				StopCoroutines(mb, x => true);
				CancelInvoke(mb, null);
			}
		}

		static void RunDestroys()
		{
			foreach (var d in destroys.ToList())
			{
				if (d.Value > Time.time) continue;
				destroys.Remove(d);
				DestroyNow(d.Key);
			}
		}

		// ---- scenes ----

		internal static void RequestLoad(object level) { pendingLevel = level; }

		internal static bool IsLoading { get { return pendingLevel != null; } }

		static void LoadPending()
		{
			object level = pendingLevel;
			int index = level is int i ? i : Array.IndexOf(BuildScenes, (string)level);
			if (index < 0 || index >= BuildScenes.Length)
			{
				pendingLevel = null;
				Debug.LogError("Level '" + level + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in scene.Where(g => g.transform.parent == null && !g.keptOnLoad).ToList())
				DestroyNow(go);
			pendingLevel = null;   // the old scene's objects are destroyed while the level is loading
			Application.loadedLevel = index;
			Application.loadedLevelName = BuildScenes[index];
			Time.timeSinceLevelLoad = 0f;
			Debug.Log("Loaded level " + index + " '" + BuildScenes[index] + "'");
			// The new level's content comes only from a JSON file named after the scene in the
			// GAME_SCENES directory. If that variable or file is missing, only objects kept on
			// load remain, unlike Unity, which loads the scene from the build.
			string dir = Environment.GetEnvironmentVariable("GAME_SCENES");
			if (!string.IsNullOrEmpty(dir))
			{
				string file = System.IO.Path.Combine(dir, BuildScenes[index] + ".json");
				if (System.IO.File.Exists(file)) PrefabFile.LoadIntoScene(file);
			}
			foreach (GameObject go in SceneObjects().Where(g => g.activeInHierarchy).ToList())
				foreach (Component c in go.components.ToList())
					if (c is MonoBehaviour && c) Call(c, "OnLevelWasLoaded", index);
		}

		// ---- the frame ----

		/// <summary>Runs one frame of the game.</summary>
		public static void Step()
		{
			// Each frame advances time by the fixed FrameLength. Unity instead measures the real
			// time each frame takes.
			Time.Advance(FrameLength);
			BeforeUpdate?.Invoke();
			RunStarts();
			ForEachActive("Update");
			RunInvokes();
			RunCoroutines(false);
			ForEachActive("LateUpdate");
			// Physics is wired to this event, so it steps once per frame after LateUpdate. Unity
			// runs its fixed-timestep physics before Update.
			AfterLateUpdate?.Invoke();
			GUIPhase?.Invoke();
			RunCoroutines(true);
			RunStarts();
			RunDestroys();
			if (pendingLevel != null) LoadPending();
			FrameEnd?.Invoke();
		}

		/// <summary>Runs frames for the given span of game-independent time.</summary>
		public static void Run(float seconds)
		{
			for (float t = 0f; t < seconds - FrameLength / 2f; t += FrameLength) Step();
		}

		/// <summary>Start for every script that has not had it: those created this frame get it before the frame ends.</summary>
		static void RunStarts()
		{
			foreach (Component c in Behaviours().ToList())
			{
				var mb = (MonoBehaviour)c;
				if (mb.started || !mb || !mb.isActiveAndEnabled) continue;
				mb.started = true;
				Call(mb, "Start");
			}
		}

		static IEnumerable<Component> Behaviours()
		{
			foreach (GameObject go in scene.ToList())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components.ToList())
						if (c is MonoBehaviour) yield return c;
		}

		static void ForEachActive(string message)
		{
			foreach (Component c in Behaviours().ToList())
			{
				var mb = (MonoBehaviour)c;
				if (mb && mb.started && mb.isActiveAndEnabled) Call(mb, message);
			}
		}

		/// <summary>Calls a lifecycle message (such as OnGUI) on every active and enabled script.</summary>
		internal static void Broadcast(string message, object arg = null)
		{
			foreach (Component c in Behaviours().ToList())
				if (c && ((MonoBehaviour)c).isActiveAndEnabled) Call(c, message, arg);
		}

		/// <summary>Empties the world: every object, coroutine and pending call is gone and time starts again.</summary>
		public static void Reset()
		{
			foreach (GameObject go in scene.Where(g => g.transform.parent == null).ToList())
				DestroyNow(go);
			scene.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			pendingLevel = null;
			Time.ResetClock();
			Application.loadedLevel = 0;
			Application.loadedLevelName = BuildScenes.Length > 0 ? BuildScenes[0] : "";
			Resources.ClearCache();
			PlayerPrefs.Forget();
			Resetting?.Invoke();
		}
	}
}
