// Stand-in for the game engine's Animator: parameters and the state asked for, kept as plain state that
// the scripts read back; nothing is animated. Written from what the game's scripts call.
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Animator : Behaviour
	{
		public float speed = 1f;

		readonly Dictionary<string, int> integers = new Dictionary<string, int>();
		readonly HashSet<string> triggers = new HashSet<string>();
		/// <summary>The state last asked for by Play or CrossFade.</summary>
		string state;

		public void SetInteger(string name, int value) { integers[name] = value; }

		public int GetInteger(string name) { return integers.TryGetValue(name, out int v) ? v : 0; }

		/// <summary>Sets the trigger; with no state machine here it stays set.</summary>
		public void SetTrigger(string name) { triggers.Add(name); }

		public void Play(string stateName) { state = stateName; }

		public void CrossFade(string stateName, float transitionDuration) { state = stateName; }
	}
}
