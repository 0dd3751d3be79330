// Stand-in for the game engine's EventSystem (UnityEngine.EventSystems): which UI object is selected.
// A press of a Button or Toggle (Selectable.Press) selects it; a touch that begins away from the UI
// clears the selection (TouchBeganOutsideUI, for the input stand-in). Nothing is raycast.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	/// <summary>The base of the UI's components.</summary>
	public abstract partial class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public partial class EventSystem : UIBehaviour
	{
		static readonly List<EventSystem> systems = new List<EventSystem>();

		GameObject selected;

		/// <summary>
		/// The first enabled EventSystem in the scene. When the scene has none, one is made on the spot
		/// (an object "EventSystem" in the current scene), so the scripts always find one.
		/// </summary>
		public static EventSystem current
		{
			get
			{
				systems.RemoveAll(s => s == null);
				if (systems.Count == 0)
					new GameObject("EventSystem").AddComponent<EventSystem>();
				return systems.Count > 0 ? systems[0] : null;
			}
		}

		public GameObject currentSelectedGameObject { get { return selected; } }

		public void SetSelectedGameObject(GameObject selected) { this.selected = selected; }

		void OnEnable() { if (!systems.Contains(this)) systems.Add(this); }

		void OnDisable() { systems.Remove(this); }

		/// <summary>A touch began on the game's world rather than on the UI: nothing stays selected.</summary>
		internal static void TouchBeganOutsideUI()
		{
			foreach (EventSystem s in systems) if (s != null) s.selected = null;
		}
	}
}
