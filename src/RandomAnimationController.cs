using System;
using UnityEngine;


/// <summary>
/// Plays a random animation on the attached animator.
/// </summary>
[RequireComponent (typeof(Animator))]
[AddComponentMenu("Scripts/Utilities/Random Animation Controller")]
public class RandomAnimationController : MonoBehaviour 
{
	[SerializeField]
	private int _LowestAnimationIndex;
	[SerializeField]
	private int _HighestAnimationIndex;

	[SerializeField]
	private int[] _PossibleAnimationIndices;

	/// <summary>
	/// Picks a random animation out of a possibility of X animations.
	/// </summary>
	void Start () 
	{
		Animator anim = GetComponent<Animator>();
		
		if(anim != null)
		{
			int AnimationIndex = 0;
			// A non-empty list takes priority over the min and max range.
			if(_PossibleAnimationIndices.Length > 0)
			{
				AnimationIndex = _PossibleAnimationIndices[UnityEngine.Random.Range(0, _PossibleAnimationIndices.Length)];
			}
			else
			{
				// The upper bound is raised by one because the integer Random.Range excludes its
				// maximum. For example, 1 to 3 gives 1, 2 or 3.
				AnimationIndex = UnityEngine.Random.Range(_LowestAnimationIndex, _HighestAnimationIndex + 1);
			}
			
			// The Animator must define an integer parameter named AnimationIndex.
			anim.SetInteger("AnimationIndex", AnimationIndex);
		}
	}
}
