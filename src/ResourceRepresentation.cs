using UnityEngine;

/// <summary>
/// An object that stands for one resource type: a generator's container or bar in the hangar, or the
/// flying resource packet.
/// </summary>
[System.Serializable]
public class ResourceRepresentation
{
	public ResourceTypes ResourceType;
	public GameObject Representation;
}
