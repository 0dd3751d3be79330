using UnityEngine;

/// <summary>
/// The game's level piece: the root of a chained piece of scenery; generating it builds the content of
/// the generators it holds.
/// </summary>
public class RootLevelGenerator : Generator
{
	/// <summary>
	/// Where the next piece of the chain attaches.
	/// </summary>
	public Transform RootLevelEndPoint;

	public override void Generate(int Level)
	{
		foreach (Generator generator in GetComponentsInChildren<Generator>())
		{
			if (generator != this)
			{
				generator.Generate(Level);
			}
		}
	}
}
