// Stand-in for the game engine's value-changed events of UI controls (UnityEngine.Events.UnityEvent<T0>,
// ScrollRect.onValueChanged, Toggle.onValueChanged): calls wired in a prefab file (m_PersistentCalls: a
// target object and the name of its method taking the new value) are called with the new value when it
// changes. Written from what the game's scenes wire.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	[Serializable]
	public class UnityEvent<T0>
	{
		[SerializeField] List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

		public void Invoke(T0 arg0)
		{
			foreach (PersistentCall call in m_PersistentCalls)
				if (call.target != null) call.target.GetType().GetMethod(call.methodName, new[] { typeof(T0) }).Invoke(call.target, new object[] { arg0 });
		}
	}
}

namespace UnityEngine.UI
{
	public partial class ScrollRect
	{
		[Serializable]
		public class ScrollRectEvent : UnityEvent<Vector2> { }

		[SerializeField] ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

		public ScrollRectEvent onValueChanged
		{
			get { return m_OnValueChanged; }
			set { m_OnValueChanged = value; }
		}

		void SetPosition(Vector2 position)
		{
			if (position.x == normalizedPosition.x && position.y == normalizedPosition.y) return;
			normalizedPosition = position;
			m_OnValueChanged.Invoke(position);
		}
	}

	public partial class Toggle
	{
		[Serializable]
		public class ToggleEvent : UnityEvent<bool> { }

		[SerializeField] ToggleEvent m_OnValueChanged = new ToggleEvent();

		public ToggleEvent onValueChanged
		{
			get { return m_OnValueChanged; }
			set { m_OnValueChanged = value; }
		}
	}
}
