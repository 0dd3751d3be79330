using UnityEngine;

/// <summary>
/// The game's level scroller: slides the level's chained pieces (its children), drops the pieces that
/// have passed and attaches new ones at the last piece's end point to keep the chain going.
/// </summary>
public class SceneryManager : MonoBehaviour
{
	/// <summary>
	/// World units a second by which the pieces slide (toward -z).
	/// </summary>
	public Vector3 SlideSpeed;

	/// <summary>
	/// The pieces the chain is continued with, one picked at random each time.
	/// </summary>
	public RootLevelGenerator[] LevelPieces;

	/// <summary>
	/// The chain is continued while the last piece ends nearer than this z.
	/// </summary>
	public float ChainAhead = 200f;

	/// <summary>
	/// A piece whose end point has slid behind this z is removed.
	/// </summary>
	public float RemoveBehind = -100f;

	private int _ChainLength;

	void Update()
	{
		foreach (Transform piece in transform)
		{
			piece.position += SlideSpeed * Time.deltaTime;
		}

		RootLevelGenerator[] roots = GetComponentsInChildren<RootLevelGenerator>();

		foreach (RootLevelGenerator root in roots)
		{
			if (root.RootLevelEndPoint.position.z < RemoveBehind)
			{
				Destroy(root.gameObject);

				// A passed piece is a cleared wave of the run.
				SessionTrecker tracker = FindObjectOfType<SessionTrecker>();
				if (tracker != null)
				{
					tracker.ClearedWaveCount++;
				}
			}
		}

		if (roots.Length > 0 && LevelPieces.Length > 0)
		{
			RootLevelGenerator last = roots[roots.Length - 1];

			if (last.RootLevelEndPoint.position.z < ChainAhead)
			{
				RootLevelGenerator next = Instantiate(LevelPieces[Random.Range(0, LevelPieces.Length)], last.RootLevelEndPoint.position, last.RootLevelEndPoint.rotation) as RootLevelGenerator;
				next.transform.parent = transform;
				next.Generate(++_ChainLength);
			}
		}
	}
}
