using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The resources one owner carries, per type, each within its capacity; a type whose capacity was never
/// set holds any amount.
/// </summary>
public class ResourceHaul
{
	private Dictionary<ResourceTypes, int> _Resources = new Dictionary<ResourceTypes, int>();
	private Dictionary<ResourceTypes, int> _Capacities = new Dictionary<ResourceTypes, int>();

	public void SetCapacity(ResourceTypes ResourceType, int Capacity)
	{
		_Capacities[ResourceType] = Capacity;
	}

	public int GetResourceCapacity(ResourceTypes ResourceType)
	{
		return _Capacities.ContainsKey(ResourceType) ? _Capacities[ResourceType] : int.MaxValue;
	}

	public int GetResource(ResourceTypes ResourceType)
	{
		return _Resources.ContainsKey(ResourceType) ? _Resources[ResourceType] : 0;
	}

	/// <summary>
	/// Adds the packet's amount (a negative one takes it away), up to the type's capacity.
	/// </summary>
	public void AddResource(ResourcePacket Packet)
	{
		_Resources[Packet.ResourceType] = Mathf.Min(GetResource(Packet.ResourceType) + Packet.Amount, GetResourceCapacity(Packet.ResourceType));
	}

	/// <summary>
	/// Empties the haul and gives back what it held, one packet per type.
	/// </summary>
	public List<ResourcePacket> TakeAll()
	{
		List<ResourcePacket> taken = new List<ResourcePacket>();
		foreach (KeyValuePair<ResourceTypes, int> resource in _Resources)
		{
			if (resource.Value > 0)
				taken.Add(new ResourcePacket(resource.Key, resource.Value));
		}
		_Resources.Clear();
		return taken;
	}
}
