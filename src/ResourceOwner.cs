using UnityEngine;

public delegate void ResourcePickupEventHandler(ResourceOwner Picker, ResourcePickup Pickup);
public delegate void ResourceLostEventHandler(ResourceOwner Loser);

/// <summary>
/// The resources a ship carries during a run: weapons pay their shots from it, hits on it add what the
/// weapon produces, resource pickups add their packet, and on its destruction it can drop what it holds
/// as pickups.
/// </summary>
[AddComponentMenu("Scripts/Resources/Resource Owner")]
public class ResourceOwner : MonoBehaviour
{
	/// <summary>
	/// When set, the owner drops its resources as pickups once it is destroyed.
	/// </summary>
	public bool ReleaseResourcesAfterDeath;

	/// <summary>
	/// What a released packet drops as.
	/// </summary>
	public ResourcePickup ResourcePickupPrefab;

	public event ResourcePickupEventHandler OnResourcePickup;
	public event ResourceLostEventHandler OnResourceLost;

	private ResourceHaul _ResourceHaul = new ResourceHaul();

	public ResourceHaul ResourceHaul
	{
		get { return _ResourceHaul; }
	}

	void Start()
	{
		Destructable destructable = GetComponent<Destructable>();
		if (destructable != null)
		{
			destructable.OnDestruction += ReleaseResources;
		}
	}

	public void AddResource(ResourcePacket Packet)
	{
		_ResourceHaul.AddResource(Packet);
	}

	public bool HasEnoughResource(ResourcePacket Packet)
	{
		return _ResourceHaul.GetResource(Packet.ResourceType) >= Packet.Amount;
	}

	/// <summary>
	/// How many times the packet can be paid from the haul.
	/// </summary>
	public int PacketCount(ResourcePacket Packet)
	{
		return _ResourceHaul.GetResource(Packet.ResourceType) / Packet.Amount;
	}

	public void ConsumePacket(ResourcePacket Packet)
	{
		_ResourceHaul.AddResource(new ResourcePacket(Packet.ResourceType, -Packet.Amount));

		if (OnResourceLost != null)
		{
			OnResourceLost(this);
		}
	}

	/// <summary>
	/// Takes in a pickup's packet and tells the listeners.
	/// </summary>
	public void PickUp(ResourcePickup Pickup)
	{
		AddResource(Pickup.Packet);

		if (OnResourcePickup != null)
		{
			OnResourcePickup(this, Pickup);
		}
	}

	/// <summary>
	/// Drops everything held as pickups where the owner is, one per resource type, and empties the haul.
	/// </summary>
	public void ReleaseResources(Destructable Source)
	{
		if (!ReleaseResourcesAfterDeath)
			return;

		foreach (ResourcePacket packet in _ResourceHaul.TakeAll())
		{
			if (ResourcePickupPrefab != null)
			{
				ResourcePickup pickup = Instantiate(ResourcePickupPrefab, Source.transform.position, Quaternion.identity) as ResourcePickup;
				pickup.Packet = packet;
				pickup.OriginalSource = gameObject;
			}
		}

		if (OnResourceLost != null)
		{
			OnResourceLost(this);
		}
	}
}
