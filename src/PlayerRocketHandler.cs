using UnityEngine;
using System.Collections;

/// <summary>
/// This class determines behaviour of player homing projectiles like rockets
/// </summary>
[AddComponentMenu("Scripts/Weapon System/Player Rocket Handler")]
public class PlayerRocketHandler : MonoBehaviour
{
	/// <summary>
	/// Determines whether the rocket can target projectiles
	/// </summary>
	public bool CanTargetProjectiles = false;

	/// <summary>
	/// Reference to projectile aim controller component
	/// </summary>
	private ProjectileAimController _AimController;

	/// <summary>
	/// The target of class
	/// </summary>
	private Transform _Target;

	/// <summary>
	/// This value controls how often will check for viable targets
	/// </summary>
	public float TargetCheckDelay = 0.5f;

	/// <summary>
	/// Start method overridden from MonoBehaviour
	/// </summary>
	void Start()
	{
		// The aim controller is optional; without it no target is picked here and the coroutine
		// below only waits.
		_AimController = GetComponent<ProjectileAimController> ();

		if (_AimController != null) {
			GetTarget();
			_AimController.Target = _Target;
		}

		StartCoroutine (CheckForTarget ());
	}

	void OnDestroy()
	{
		// A target that outlives the rocket no longer calls its handler.
		if (_Target != null) {
			Destructable DestructableComponent = _Target.GetComponentInChildren<Destructable>();
			if (DestructableComponent != null) {
				DestructableComponent.OnDestroyed -= OnTargetDestroyed;
			}
		}
	}

	/// <summary>
	/// Gets the target object
	/// </summary>
	void GetTarget()
	{
		// Searches a fixed radius of 300 units around the rocket; everything with a collider in
		// range is a candidate.
		Collider[] Enemies = Physics.OverlapSphere (transform.position, 300f);

		if (Enemies.Length > 0) {
			Collider ClosestEnemy = GetClosestEnemy(Enemies);
			if(ClosestEnemy != null)
			{
				_Target = ClosestEnemy.transform;
				SubscribeToTargetDestruction();
			}
		}
	}

	/// <summary>
	/// Method calculates distance to each Enemy and returns closest
	/// </summary>
	/// <returns>Closest available enemy</returns>
	/// <param name="Enemies">Array of available enemies</param>
	Collider GetClosestEnemy(Collider[] Enemies)
	{
		// Starts at infinity and index -1 so that a list with no valid enemy yields null.
		float ClosestDistance = Mathf.Infinity;
		int ClosestIndex = -1;

		for (int i = 0; i < Enemies.Length; i++) {
			if (Enemies [i].tag == "Enemy") {
				// Distance is measured from the enemy's point on the control plane as seen from
				// the main camera, not its raw position.
				Vector3 SnapPosition = CameraAlignedCollider.GetControlPlayePoint(Enemies[i].transform.position, Camera.main.transform.position, Enemies[i].transform.position).point;

				// Enemies whose projected point does not round to height zero are skipped; only
				// those on the play plane count.
				if(!Mathf.Approximately(Mathf.Round(SnapPosition.y), 0))
				{
					continue;
				}

				float currentDistance = Vector3.Distance (SnapPosition, transform.position);

				if (currentDistance < ClosestDistance) {
					// Cheaper checks run only once the candidate is already closer than the best
					// found so far.
					if(!Enemies[i].gameObject.activeSelf)
					{
						continue;
					}

					// Without CanTargetProjectiles, only objects carrying a WeaponUser are valid
					// targets.
					if(!CanTargetProjectiles)
					{
						WeaponUser TargetWeaponUser = Enemies[i].GetComponent<WeaponUser>();
						if(TargetWeaponUser == null)
						{
							continue;
						}
					}

					Destructable DestructableComponent = Enemies[i].GetComponent<Destructable>();

					// Invulnerable targets are passed over, but objects with no Destructable are
					// still accepted.
					if(DestructableComponent != null && DestructableComponent.IsInvulnerable)
					{
						continue;
					}

					ClosestDistance = currentDistance;
					ClosestIndex = i;
				}
			}
		}

		// Bounds guard; returns null when no candidate passed every filter.
		if (Enemies.Length > 0 && ClosestIndex >= 0 && Enemies.Length > ClosestIndex) {
			return Enemies[ClosestIndex];
		}

		return null;
	}

	/// <summary>
	/// Helper method to subscribe to target destruction
	/// </summary>
	void SubscribeToTargetDestruction()
	{
		// Searches the target and its children, so the Destructable may sit below the collider's
		// object.
		Destructable DestructableComponent = _Target.GetComponentInChildren<Destructable>();
		
		if (DestructableComponent != null) {
			DestructableComponent.OnDestroyed += OnTargetDestroyed;
		} 
	}

	/// <summary>
	/// Method which handles current target destruction
	/// </summary>
	/// <param name="Source">Source of destruction</param>
	void OnTargetDestroyed(Destructable Source)
	{
		if (_AimController != null) {
			// Lets the destroyed target go, so CheckForTarget picks the next one at its next check.
			_Target = null;
		}
	}

	/// <summary>
	/// Coroutine that periodically looks for a new target while there is none
	/// </summary>
	IEnumerator CheckForTarget()
	{
		// Rechecks every TargetCheckDelay seconds while enabled, and only searches while no target
		// is held.
		while (enabled) {
			if(_Target == null && _AimController != null)
			{
				GetTarget();
				_AimController.Target = _Target;
			}
			yield return new WaitForSeconds(TargetCheckDelay);
		}
	}
}
