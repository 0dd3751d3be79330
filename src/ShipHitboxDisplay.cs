// Shows a ship model's hitbox while enabled: the hitbox object (a child sized like the ship's collider in
// a level) is active exactly while this behaviour is enabled.
using UnityEngine;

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
