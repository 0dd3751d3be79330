using UnityEngine;

/// <summary>
/// Component responsible for emmiting rocket fume particle effect
/// </summary>
public class RocketFumeHandler : MonoBehaviour
{
	/// <summary>
	/// Particle effect emmiter reference
	/// </summary>
	public ParticleSystem RocketParticleSystem;

	/// <summary>
	/// Amount of time that particles will exist
	/// </summary>
	public float LingeringTime = 0f;

	/// <summary>
	/// The fumes are detached and left to fade out instead of vanishing along with the rocket.
	/// </summary>
	void OnDestroy()
	{
		//in common cases rocket will be destroyed by some collision, so it should just continue its way, but without new particles being emmited
		RocketParticleSystem.transform.parent = null;

		//add component that will destroy lingering particle system after X seconds
		RocketParticleSystem.gameObject.AddComponent<LifetimeController> ();
		// Kept alive for one particle lifetime plus LingeringTime, so the last particles emitted
		// can still finish.
		RocketParticleSystem.gameObject.GetComponent<LifetimeController> ().Lifetime = RocketParticleSystem.startLifetime + LingeringTime;

		//stop particle system from emmiting
		RocketParticleSystem.enableEmission = false;
	}
}
