// Stand-in for the game engine's GameObject: components, tags and layers, active state with its
// Awake/OnEnable/OnDisable calls, Find, SendMessage and BroadcastMessage. Written from the game's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public partial class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool isAsset;
		internal bool inScene;
		internal bool keptOnLoad;
		bool active = true;
		Transform ownTransform;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, false)
		{
			EngineLoop.AddToScene(this);
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components) AddComponent(t);
		}

		/// <summary>An object that is not (yet) in the scene: a prefab asset or a copy being built.</summary>
		internal GameObject(string name, bool detached)
		{
			this.name = name;
			isAsset = detached;
			ownTransform = new Transform();
			ownTransform.Attach(this);
			components.Add(ownTransform);
		}

		public Transform transform { get { return ownTransform; } }

		public GameObject gameObject { get { return this; } }

		internal void ReplaceTransform(Transform replacement)
		{
			Transform old = ownTransform;
			replacement.Attach(this);
			old.CopyLocalTo(replacement);
			replacement.TakeHierarchyFrom(old);
			components[components.IndexOf(old)] = replacement;
			ownTransform = replacement;
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = ownTransform; t != null; t = t.parent)
					if (!t.gameObject.active) return false;
				return true;
			}
		}

		internal void SetActiveSilently(bool value) { active = value; }

		public void SetActive(bool value)
		{
			if (active == value) return;
			List<Component> before = inScene ? SubtreeBehaviours().Where(b => b.gameObject.activeInHierarchy).ToList() : null;
			active = value;
			if (!inScene) return;
			if (value)
				EngineLoop.Activate(SubtreeBehaviours().Where(b => b.gameObject.activeInHierarchy && !before.Contains(b)).ToList());
			else
				EngineLoop.Deactivate(before.Where(b => !b.gameObject.activeInHierarchy).ToList());
		}

		internal IEnumerable<Component> SubtreeBehaviours()
		{
			foreach (Component c in components.ToList())
				yield return c;
			foreach (Transform child in ownTransform.children.ToList())
				foreach (Component c in child.gameObject.SubtreeBehaviours())
					yield return c;
		}

		/// <summary>
		/// Any tag string is compared as given. Unity logs an error for a tag that is not defined.
		/// </summary>
		public bool CompareTag(string tag) { return this.tag == tag; }

		// ---- components ----

		internal Component AttachComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type needed in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
					if (needed != null && GetComponent(needed) == null)
						AddComponent(needed);
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (!type.IsInstanceOfType(ownTransform))
					ReplaceTransform((Transform)Activator.CreateInstance(type));
				return ownTransform;
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.Attach(this);
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			if (type == null || type.IsAbstract) return null;
			Component c = AttachComponent(type);
			if (inScene && activeInHierarchy) EngineLoop.Activate(new List<Component> { c });
			return c;
		}

		public Component AddComponent(string className)
		{
			return AddComponent(EngineLoop.FindType(className));
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && c) return c;
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				if ((c.GetType().Name == type || c.GetType().FullName == type) && c) return c;
			return null;
		}

		public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }

		public Component[] GetComponents(Type type)
		{
			return components.Where(c => type.IsInstanceOfType(c) && c).ToArray();
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		}

		public Component GetComponentInChildren(Type type)
		{
			return InChildren(type, false).FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return InChildren(typeof(T), includeInactive).Cast<T>().ToArray();
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			return InChildren(type, includeInactive).ToArray();
		}

		IEnumerable<Component> InChildren(Type type, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) yield break;
			foreach (Component c in components.ToList())
				if (type.IsInstanceOfType(c) && c) yield return c;
			foreach (Transform child in ownTransform.children.ToList())
				if (includeInactive || child.gameObject.active)
					foreach (Component c in child.gameObject.InChildren(type, includeInactive))
						yield return c;
		}

		/// <summary>
		/// Parents that are inactive are searched too, unlike Unity, which by default only looks at
		/// active GameObjects.
		/// </summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = ownTransform; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null && !c.Equals(null)) return c;
			}
			return default(T);
		}

		/// <summary>
		/// includeInactive is ignored in this stub, so inactive parents always contribute. In
		/// Unity, false leaves out components on inactive GameObjects.
		/// </summary>
		public T[] GetComponentsInParent<T>(bool includeInactive = false)
		{
			var all = new List<T>();
			for (Transform t = ownTransform; t != null; t = t.parent)
				all.AddRange(t.gameObject.GetComponents<T>());
			return all.ToArray();
		}

		// ---- messages ----

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			bool received = false;
			foreach (GameObject go in ownTransform.SelfAndDescendants())
				if (go.activeInHierarchy)
					received |= go.Deliver(methodName, parameter);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		bool Deliver(string methodName, object value)
		{
			bool received = false;
			foreach (Component c in components.ToList())
			{
				if (!(c is MonoBehaviour) || !c) continue;
				MethodInfo m = EngineLoop.FindMessage(c.GetType(), methodName, value);
				if (m == null) continue;
				received = true;
				object result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
				if (result is System.Collections.IEnumerator routine)
					((MonoBehaviour)c).StartCoroutine(routine);
			}
			return received;
		}

		// ---- find ----

		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			string path = name.TrimStart('/');
			string first = path.Split('/')[0];
			foreach (GameObject go in EngineLoop.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (path.Contains('/'))
				{
					if (go.transform.parent != null || go.name != first) continue;
					Transform t = go.transform.Find(path.Substring(first.Length + 1));
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				else if (go.name == name)
					return go;
			}
			return null;
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		/// <summary>
		/// A tag that is not defined just gives no match in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return EngineLoop.SceneObjects().Where(go => go.activeInHierarchy && go.tag == tag).ToArray();
		}
	}
}
