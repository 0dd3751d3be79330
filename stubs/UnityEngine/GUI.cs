// Stand-in for the game engine's immediate-mode GUI (GUI, GUILayout, GUIStyle) and its turn in the frame:
// OnGUI is called once a frame on every started, active and enabled script. Nothing is drawn; a button
// (or toggle) returns pressed in the frame in which the host presses its label (HostInput.PressGUI).
// Written from what the game's scripts call.
using System.Linq;

namespace UnityEngine
{
	public static class GUI
	{
		static string pending;
		static string pressed;

		internal static void Press(string label) { pending = label; }

		/// <summary>True once, for the first button or toggle with the pressed label in this frame.</summary>
		internal static bool Take(string label)
		{
			if (pressed == null || label != pressed) return false;
			pressed = null;
			return true;
		}

		public static bool Button(Rect position, string text) { return Take(text); }

		public static void Label(Rect position, string text, GUIStyle style) { }

		/// <summary>The GUI turn of a frame.</summary>
		internal static void Run()
		{
			pressed = pending;
			pending = null;
			foreach (MonoBehaviour mb in EngineLoop.FindObjects(typeof(MonoBehaviour)).Cast<MonoBehaviour>().ToList())
				if (mb && mb.started && mb.isActiveAndEnabled) EngineLoop.Call(mb, "OnGUI");
			if (pressed != null) Debug.LogWarning("GUI: no button '" + pressed + "' in this frame");
			pressed = null;
		}

		internal static void Clear() { pending = pressed = null; }
	}

	public static class GUILayout
	{
		public static void BeginVertical() { }
		public static void EndVertical() { }
		public static void Label(string text) { }
		public static bool Button(string text) { return GUI.Take(text); }
		public static bool Toggle(bool value, string text) { return GUI.Take(text) ? !value : value; }
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUIStyleState
	{
		public Color textColor;
	}
}
