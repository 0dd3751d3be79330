// Stand-in for the game engine's UnityEvent (UnityEngine.Events): listeners added from code and called
// in order by Invoke. Listeners live only at run time: a copy made by Instantiate starts with none.
// Calls wired in a prefab file (m_PersistentCalls: a target object and the name of its method, without
// arguments or with one string, int, float, bool or object argument) are kept with the event, copied by
// Instantiate, and called first.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	[Serializable]
	public class UnityEvent
	{
		[NonSerialized] List<UnityAction> listeners = new List<UnityAction>();
		[SerializeField] List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

		public void AddListener(UnityAction call) { listeners.Add(call); }

		public void RemoveListener(UnityAction call) { listeners.Remove(call); }

		/// <summary>Calls the listeners that are there when it starts, in the order they were added.</summary>
		public void Invoke()
		{
			foreach (PersistentCall call in m_PersistentCalls)
				if (call.target != null) call.Invoke();
			foreach (UnityAction call in listeners.ToArray()) call();
		}
	}

	/// <summary>
	/// A call wired to an event in a prefab file: a method on an object, given the object argument or
	/// the argument converted to the method's int, float, bool or string parameter when there is one.
	/// </summary>
	[Serializable]
	public class PersistentCall
	{
		public Object target;
		public string methodName;
		public string argument;
		public Object objectArgument;

		internal void Invoke()
		{
			object given = objectArgument != null ? objectArgument : (object)argument;
			Type[] parameters = given == null ? Type.EmptyTypes : new[] { given.GetType() };
			MethodInfo method = target.GetType().GetMethod(methodName, parameters)
				?? Array.Find(target.GetType().GetMethods(), m => m.Name == methodName && m.GetParameters().Length == 1);
			if (given is string) given = Convert.ChangeType(given, method.GetParameters()[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture);
			method.Invoke(target, given == null ? null : new[] { given });
		}
	}
}
