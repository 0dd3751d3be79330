// Stand-in for the game engine's Input: keys and touches as the start program (host/) or a test feeds
// them through HostInput, advanced once a frame before Update. Written from what the game's scripts call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27,
		Space = 32,
	}

	public enum TouchPhase
	{
		Began = 0,
		Stationary = 2,
		Ended = 3,
	}

	public struct Touch
	{
		public Vector2 position { get; internal set; }
		public Vector2 deltaPosition { get; internal set; }
		public float deltaTime { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
		static readonly List<KeyCode> pressed = new List<KeyCode>();
		static readonly List<KeyCode> releaseNext = new List<KeyCode>();
		static readonly List<Finger> fingers = new List<Finger>();
		static Touch[] current = new Touch[0];

		class Finger
		{
			public Vector2 position;
			public int framesLeft;
			public bool started;
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool anyKeyDown { get { return down.Count > 0; } }

		public static int touchCount { get { return current.Length; } }
		public static Touch GetTouch(int index) { return current[index]; }
		public static Touch[] touches { get { return (Touch[])current.Clone(); } }

		internal static void PressKey(KeyCode key) { pressed.Add(key); }

		internal static void AddTouch(Vector2 position, int frames)
		{
			fingers.Add(new Finger { position = position, framesLeft = frames < 1 ? 1 : frames });
		}

		/// <summary>The frame's input: keys pressed by the host go down now and up in the next frame; a touch
		/// begins, stays for its frames and ends in the frame after them.</summary>
		internal static void Advance()
		{
			down.Clear();
			up.Clear();
			foreach (KeyCode k in releaseNext)
			{
				held.Remove(k);
				up.Add(k);
			}
			releaseNext.Clear();
			foreach (KeyCode k in pressed)
			{
				held.Add(k);
				down.Add(k);
				releaseNext.Add(k);
			}
			pressed.Clear();

			var list = new List<Touch>();
			foreach (Finger f in fingers.ToList())
			{
				TouchPhase phase;
				if (!f.started) { phase = TouchPhase.Began; f.started = true; UnityEngine.EventSystems.EventSystem.TouchBeganOutsideUI(); }
				else if (f.framesLeft > 0) phase = TouchPhase.Stationary;
				else { phase = TouchPhase.Ended; fingers.Remove(f); }
				f.framesLeft--;
				list.Add(new Touch
				{
					position = f.position,
					deltaPosition = Vector2.zero,
					deltaTime = phase == TouchPhase.Began ? 0f : Time.unscaledDeltaTime,
					phase = phase,
				});
			}
			current = list.ToArray();
		}

		internal static void Clear()
		{
			held.Clear();
			down.Clear();
			up.Clear();
			pressed.Clear();
			releaseNext.Clear();
			fingers.Clear();
			current = new Touch[0];
		}
	}

	/// <summary>What the start program (host/) and the tests feed in: keys, touches and OnGUI button presses.</summary>
	public static class HostInput
	{
		/// <summary>Presses the key in the next frame and releases it in the frame after.</summary>
		public static void PressKey(KeyCode key) { Input.PressKey(key); }

		/// <summary>Holds one touch at a screen point from the next frame on for the given frames; it ends in the frame after them.</summary>
		public static void TouchAt(float x, float y, int frames) { Input.AddTouch(new Vector2(x, y), frames); }

		/// <summary>Presses the OnGUI button (or toggle) with this label in the next frame.</summary>
		public static void PressGUI(string label) { GUI.Press(label); }
	}
}
