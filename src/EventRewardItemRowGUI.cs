/*
 * Fills a reward row with a store item's icon, localized name and description, looked up by item
 * ID; a row that can't be filled removes itself.
 */
using Soomla;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("Scripts/GUI/Pvp/Event Reward Item Row GUI")]
public class EventRewardItemRowGUI : MonoBehaviour
{
    public Image ItemIcon;
    public LocalizedLabelGUI ItemNameText;
    public LocalizedLabelGUI ItemDescriptionText;

    /// <summary>
    /// Returns true when filled. For a null or empty ID, an item that isn't found or a
    /// VirtualItemNotFoundException, it destroys the game object and returns false, so callers must
    /// drop the row. Name and Description hold localization IDs read with int.Parse.
    /// </summary>
    public bool InitializeInfoRow(string ItemID)
    {
        if (!string.IsNullOrEmpty(ItemID))
        {
            try
            {
                VirtualItem Item = StoreInfo.GetItemByItemId(ItemID);
                if (Item != null)
                {
                    Sprite IconSprite = ShopManager.GetStoreItemIcon(ItemID);
                    if (IconSprite != null)
                    {
                        ItemIcon.sprite = IconSprite;
                    }
                    // If neither the store nor the prefab gives a sprite, the image turns clear.
                    ItemIcon.color = (ItemIcon.sprite == null) ? Color.clear : Color.white;
                    ItemNameText.SetLocalization(int.Parse(Item.Name));
                    int DescriptionID = int.Parse(Item.Description);
                    // For these two description IDs the item is read as a VirtualCurrencyPack, and
                    // "1200" in the localized text is replaced by its CurrencyAmount.
                    if (DescriptionID == 76 || DescriptionID == 86)
                    {
                        VirtualCurrencyPack CurrencyPackItem = Item as VirtualCurrencyPack;
                        ItemDescriptionText.TextComponent.text = Localization.GetLocalization(DescriptionID).Replace("1200", CurrencyPackItem.CurrencyAmount.ToString());
                    }
                    else
                    {
                        ItemDescriptionText.SetLocalization(DescriptionID);
                    }
                    return true;
                }
            }
            catch (VirtualItemNotFoundException ItemException)
            {
                Debug.LogError(ItemException.Message);
            }
        }
        Destroy(gameObject);
        return false;
    }
}
