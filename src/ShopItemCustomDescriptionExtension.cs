using UnityEngine;

/// <summary>
/// Shop item custom description extension. The deprecated ShopItemCustomDescriptionExtension.
/// This will not function anymore reliably with the new shop item gui system.
/// Use the advanced shop item row GUI instead.
/// </summary>
[System.Obsolete("Class no longer valid with the advanced shop item row gui")]
[RequireComponent(typeof(ShopItem))]
[AddComponentMenu("Scripts/Shop/Shop Item Extensions/Shop Item Custom Description Extension")]
public class ShopItemCustomDescriptionExtension : MonoBehaviour
{
	/// <summary>
	/// Information about this object for the GUI to show to the user.
	/// </summary>
	public GameObject CustomInfo;
}
