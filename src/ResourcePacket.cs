/// <summary>
/// An amount of one resource: what a weapon shot costs, what a hit produces, what a pickup carries.
/// </summary>
[System.Serializable]
public class ResourcePacket
{
	public ResourceTypes ResourceType;
	public int Amount;

	public ResourcePacket(ResourceTypes ResourceType, int Amount)
	{
		this.ResourceType = ResourceType;
		this.Amount = Amount;
	}
}
