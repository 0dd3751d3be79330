// Stand-in for the game engine's UI controls (UnityEngine.UI): Selectable, Button, Toggle with its
// ToggleGroup, InputField, as plain state. The start (host/) presses a control the way a tap does with
// `call Button@Name.Press` or `call Toggle@Name.Press`. Written from what the game's scripts call.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[Serializable]
	public struct ColorBlock
	{
		public Color normalColor;
		public Color disabledColor;
	}

	public partial class Selectable : UIBehaviour
	{
		public bool interactable = true;
		public ColorBlock colors = new ColorBlock { normalColor = Color.white, disabledColor = new Color(0.784f, 0.784f, 0.784f, 0.502f) };
		/// <summary>The graphic the control tints; when not set, the Graphic on the same object.</summary>
		public Graphic targetGraphic;

		public Image image
		{
			get { return (targetGraphic != null ? targetGraphic : GetComponent<Graphic>()) as Image; }
		}

		/// <summary>interactable, and no CanvasGroup on this object or above it says otherwise.</summary>
		public virtual bool IsInteractable()
		{
			if (!interactable) return false;
			for (Transform t = transform; t != null; t = t.parent)
				foreach (CanvasGroup g in t.GetComponents<CanvasGroup>())
					if (g.enabled && !g.interactable) return false;
			return true;
		}

		/// <summary>
		/// Whether a tap can reach this control now: active, enabled, interactable and not on a disabled
		/// Canvas. If so the control becomes the EventSystem's selection; if not, a line says why.
		/// </summary>
		protected bool TakePress()
		{
			string why = null;
			if (!IsActive()) why = "is not active";
			else if (!IsInteractable()) why = "is not interactable";
			else
				for (Transform t = transform; t != null && why == null; t = t.parent)
					foreach (Canvas c in t.GetComponents<Canvas>())
						if (!c.enabled) why = "is on a hidden canvas";
			if (why != null)
			{
				Debug.Log(GetType().Name + " '" + name + "' " + why + "; the press does nothing");
				return false;
			}
			EventSystem.current.SetSelectedGameObject(gameObject);
			return true;
		}
	}

	public partial class Button : Selectable
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick
		{
			get { return m_OnClick; }
			set { m_OnClick = value; }
		}

		/// <summary>What a tap on the button does: selects it and calls the onClick listeners.</summary>
		public void Press()
		{
			if (!TakePress()) return;
			try { m_OnClick.Invoke(); }
			catch (Exception e) { Debug.LogException(e); }
		}
	}

	public partial class Toggle : Selectable
	{
		/// <summary>Turning a toggle on first turns the other active toggles of the same group off (raising their events), then raises its own.</summary>
		public ToggleGroup group;
		[SerializeField] bool m_IsOn;

		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				bool changed = m_IsOn != value;
				m_IsOn = value;
				if (value && group != null)
					foreach (Toggle other in FindObjectsOfType<Toggle>())
						if (other != this && other.group == group) other.isOn = false;
				if (changed) m_OnValueChanged.Invoke(value);
			}
		}

		/// <summary>What a tap on the toggle does: selects it and flips it (in a group, an on toggle stays on).</summary>
		public void Press()
		{
			if (!TakePress()) return;
			if (!m_IsOn || group == null) isOn = !m_IsOn;
		}
	}

	public partial class ToggleGroup : UIBehaviour { }

	public partial class InputField : Selectable
	{
		[SerializeField] string m_Text = "";
		public Text textComponent;
		public Graphic placeholder;

		/// <summary>Never null: setting null stores an empty text.</summary>
		public string text
		{
			get { return m_Text; }
			set { m_Text = value ?? ""; }
		}
	}
}
