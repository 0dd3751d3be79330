using UnityEngine;

public static class ParticleScaler
{

	/// <summary>
	/// Scales the start size and the start speed of the particle emitter based on an input factor.
	/// </summary>
	/// <param name='particleSystem'>
	/// The particle system to adjust.
	/// </param>
	/// <param name='scaleFactor'>
	/// The amount to adjust the start size and start speed by.
	/// </param>
	public static void ScaleParticleSystem(ParticleSystem particleSystem, float scaleFactor)
	{	
		if(particleSystem != null)
		{
			// Start size and speed are scaled together to keep the effect's proportions. A factor
			// of 2 doubles both, and applying it twice gives 4.
			particleSystem.startSize *= scaleFactor;
			particleSystem.startSpeed *= scaleFactor;
		}
	}
	
	/// <summary>
	/// Scales the particle systems in the scene by heiarchy.  Allows us to set scale factors safetly when each object may have different child hierarchies.
	/// </summary>
	/// <param name='parent'>
	/// Any game object
	/// </param>
	/// <param name='scaleFactor'>
	/// The amount to adjust the start size and start speed by.
	/// </param>
	public static void RecursiveScaleParticleSystem(GameObject parent, float scaleFactor)
	{
		// The method is recursive and includes the parent, so every particle system in the
		// hierarchy is scaled exactly once per call.
		ScaleParticleSystem(parent.GetComponent<ParticleSystem>(), scaleFactor);

		// Check the children.
		for(int i = 0; i < parent.transform.childCount; i++)
		{	
			RecursiveScaleParticleSystem(parent.transform.GetChild(i).gameObject, scaleFactor);
		}
	}
}
