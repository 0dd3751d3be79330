using UnityEngine;

/// <summary>
/// The game's level content generator: a component on a level piece (or a decoration) that builds the
/// piece's content when asked.
/// </summary>
public abstract class Generator : MonoBehaviour
{
	/// <summary>
	/// Builds the content; Level is the piece's place in the chain (0 for a piece put in on its own).
	/// </summary>
	public abstract void Generate(int Level);
}
