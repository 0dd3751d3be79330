using UnityEngine;

/// <summary>
/// A resource packet floating in a level; the player's ship takes it in on contact.
/// </summary>
public class ResourcePickup : Pickup
{
	public ResourcePacket Packet;

	public override void OnPicked(Collider other)
	{
		// Like currency, only the player's ship collects resources.
		if (other.transform.root.GetComponent<PlayerController>() != null)
		{
			ResourceOwner owner = other.transform.root.GetComponent<ResourceOwner>();
			if (owner != null)
			{
				Picked = true;
				AudioManager.PlaySoundOnTarget(this.gameObject, other.transform.root.gameObject, PickUpSound);
				owner.PickUp(this);
				Destroy(gameObject);
			}
		}
	}
}
