/*
 * Pulls pickups on layer 9 toward the player while they are inside a trigger sphere whose radius
 * grows with MagnetLevel, and releases them when they leave it. Start builds the trigger and a
 * child anchor at the player's collider centre. The enter and exit handlers pass that anchor, or
 * null, to Pickup.SetTarget.
 */
using UnityEngine;

public class DropMagnet : MonoBehaviour {
	public float MagnetForceMultiplier;
	public float MagnetRadiusMultiplier;
	public int MagnetLevel;

	private SphereCollider MagnetTrigger;
	private GameObject _ActualTarget;

	// Use this for initialization
	void Start () {
		if ( ( MagnetTrigger = GetComponent<SphereCollider>() ) == null ) {
			MagnetTrigger = gameObject.AddComponent<SphereCollider>();
		}
		MagnetTrigger.isTrigger = true;
		// Example: level 3 with a radius multiplier of 2 gives a radius of 7.
		MagnetTrigger.radius = 1f + ( MagnetLevel * MagnetRadiusMultiplier);

		PlayerController targetByKind = FindObjectOfType<PlayerController>();
		if ( targetByKind != null ) {
			_ActualTarget = new GameObject("actualTarget");
			_ActualTarget.transform.position = targetByKind.transform.position 
				+ targetByKind.GetComponent<SphereCollider>().center;
			// Keeping the world pose while parenting makes the anchor follow this object from then
			// on.
			_ActualTarget.transform.SetParent(transform, true);
		}
	}
	
	void OnTriggerEnter(Collider other) {
		if ( other.gameObject.layer == 9) {
			Pickup pickup = other.GetComponent<Pickup>();
			if ( pickup != null ) {
				// The pull's acceleration is MagnetLevel times MagnetForceMultiplier.
				pickup.SetTarget(_ActualTarget.transform, MagnetLevel * MagnetForceMultiplier);
			}
		}
	}

	void OnTriggerExit(Collider other) {
		if ( other.gameObject.layer == 9) {
			Pickup pickup = other.GetComponent<Pickup>();
			if ( pickup != null ) {
				// A null target lets the pickup coast to a stop instead of halting.
				pickup.SetTarget(null, 0.0f);
			}
		}
	}

	public void RemoveMagnet () {
		Destroy(MagnetTrigger);
		Destroy(this);
	}
}
