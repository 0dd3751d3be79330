using UnityEngine;

/// <summary>
/// Shows a ship model's hitbox (a child sized like the ship's collider in a level) while this behaviour
/// is enabled.
/// </summary>
[AddComponentMenu("Scripts/Ships/Ship Hitbox Display")]
public class ShipHitboxDisplay : MonoBehaviour
{
	public GameObject Hitbox;

	void OnEnable()
	{
		Hitbox.SetActive(true);
	}

	void OnDisable()
	{
		Hitbox.SetActive(false);
	}
}
