/// <summary>
/// The game's resource colours. The order is the order of the store's "Resources" category, which
/// ResourceStorageOwnerAccount maps by position; the values run from 0 because callers cast ints to it.
/// </summary>
public enum ResourceTypes
{
	BLUE,
	RED,
	GREEN,
	PURPLE,
	CYAN,
	ORANGE
}
