using UnityEngine;

/// <summary>
/// Shop item upgrade extension - Relates to shop items.
/// Upgrades the corresponding upgrade by one level when bought.
/// </summary>
[AddComponentMenu("Scripts/Shop/Shop Item Extensions/Shop Item Upgrade Extension")]
public class ShopItemUpgradeExtension : ShopItemExtension
{
	/// <summary>
	/// The upgraded property. Accepted values are "maneuver" and "dropmagnet".
	/// </summary>
	[Tooltip("Valid strings:\n-maneuver\n-dropmagnet")]
	public string UpgradedProperty;
	
	/// <summary>
	/// Upgrades the given property. Accepted property values are "maneuver" and "dropmagnet".
	/// </summary>
	/// <param name='upgrade'>
	/// The ship upgrade to upgrade.
	/// </param>
	private void UpgradeGivenProperty(ShipUpgrade upgrade)
	{
		// Matching is case-insensitive; any other string upgrades nothing.
		switch (UpgradedProperty.ToLower())
		{
		case "maneuver":
			upgrade.MovementLevel++;
			break;
		case "dropmagnet":
			upgrade.MagnetLevel++;
			break;
		}
	}
	
	
	/// <summary>
	/// Raises the shop item purchased event.
	/// </summary>
	public override void OnShopItemPurchased(ShopItem Item, CurrencyOwnerAccount Buyer)
	{
		ShipOwnerAccount Buyer3 = Buyer.GetComponent<ShipOwnerAccount>();
		
		if (Buyer3 != null)
		{
			// Retrieve the upgrade for the current ship
			ShipUpgrade UpgradeDef = Buyer3.GetUpgradeByIndex(Buyer3.CurrentShip);
			if (UpgradeDef != null)
			{
				UpgradeGivenProperty(UpgradeDef);
			}
		}
		
	}
	
	/// <summary>
	/// Raises the can be purchased event.
	/// </summary>
	/// <returns>
	/// Checks for the current upgrade level of the given upgrade.
	/// If the upgrade level is already at the maximum, it returns false.
	/// </returns>
	public override bool OnCanBePurchased(ShopItem Item, CurrencyOwnerAccount Buyer)
	{
		ShipOwnerAccount Buyer3 = Buyer.GetComponent<ShipOwnerAccount>();

		if (Buyer3 == null)
		{
			return false;
		}
		
		
		// The current ship's index is first mapped to its ship ID, as in the capacity and weapon
		// extensions.
		Ship CurrentShip = ShipPrefabList.GetShipPrefab(Buyer3.GetShipIDByIndex(Buyer3.CurrentShip));
		
		if (CurrentShip == null)
		{
			return false;
		}
		
		ShipUpgrade UpgradeDef = Buyer3.GetUpgradeByIndex(Buyer3.CurrentShip);
		
		if (UpgradeDef == null)
		{
			return false;
		}
		
		// Purchasable only while the chosen level is below the ship's maximum; an unknown property
		// string is never purchasable.
		switch (UpgradedProperty.ToLower())
		{
		case "maneuver":
			if (UpgradeDef.MovementLevel < CurrentShip.MaxManeuverabilityLevel)
				return true;
			break;
		case "dropmagnet":
			if (UpgradeDef.MagnetLevel < CurrentShip.MaxDropMagnetLevel)
				return true;
			break;
			
		}
		
		
		return false;
	}

	
	/// <summary>
	/// Gets the progress status on which upgrade of the corresponding ship weapon it is.
	/// </summary>
	/// <returns>
	/// true if the progress contains valid information that should be displayed to the user; false otherwise.
	/// </returns>
	/// <param name='CurrentProgress'>
	/// The current progress. In this case is the upgrade level.
	/// </param>
	/// <param name='MaximumProgress'>
	/// The maximum possible clamp value. This is the actual clamp of upgrades.
	/// </param>
	public override bool GetProgressStatus(ShopItem Item, CurrencyOwnerAccount Buyer, out int CurrentProgress, out int MaximumProgress)
	{
		
		CurrentProgress = 1;
		MaximumProgress = 1;
		
		ShipOwnerAccount Buyer3 = Buyer.GetComponent<ShipOwnerAccount>();

		
		if (Buyer3 == null)
		{
			return false;
		}
		
		
		Ship CurrentShip = ShipPrefabList.GetShipPrefab(Buyer3.GetShipIDByIndex(Buyer3.CurrentShip));

		if (CurrentShip == null)
		{
			return false;
		}
		
		ShipUpgrade UpgradeDef = Buyer3.GetUpgradeByIndex(Buyer3.CurrentShip);
		
		if (UpgradeDef == null)
		{
			return false;
		}
		
		
		// Reports level over the ship's maximum for the chosen property, for example 2 of 5.
		switch (UpgradedProperty.ToLower())
		{
		case "maneuver":
			CurrentProgress = UpgradeDef.MovementLevel;
			MaximumProgress = CurrentShip.MaxManeuverabilityLevel;
			return true;
		case "dropmagnet":
			CurrentProgress = UpgradeDef.MagnetLevel;
			MaximumProgress = CurrentShip.MaxDropMagnetLevel;
			return true;
		}
		return false;
	}
}
