// Stand-in for the economy SDK's store exceptions (Soomla.Store): an unknown item id and a purchase
// the buyer cannot pay for. Written from what the game's scripts call and catch.
using System;

namespace Soomla.Store
{
	/// <summary>Thrown when the catalogue has no item with the id that was asked for.</summary>
	public class VirtualItemNotFoundException : Exception
	{
		public VirtualItemNotFoundException(string lookupBy, string lookupValue)
			: base("Virtual item was not found when searching with " + lookupBy + "=" + lookupValue)
		{
		}
	}

	/// <summary>Thrown when a purchase with a virtual item finds the balance of that item too low.</summary>
	public class InsufficientFundsException : Exception
	{
		public InsufficientFundsException(string itemId)
			: base("Not enough " + itemId + " to pay for the purchase")
		{
		}
	}
}
