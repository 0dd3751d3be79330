/*
 * Fills one pickup notification with the resource's icon, a tinted background, and either the
 * amount or localization entry 1 when the player's store of that resource is full. It then
 * destroys the parent object after one second.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("Scripts/GUI/Misc/Resource Pickup Notification GUI")]
public class ResourcePickupNotificationGUI : MonoBehaviour
{
    [SerializeField]
    Color[] _Colors;

    public Image Background;
    public Image Icon;
    public Text AmountText;


    public void InitializeResourcePickupGUI(ResourceTypes Type, int Amount)
    {
        Icon.sprite = GetIconForType(Type);
        Color tempColor = GetColorForType(Type);
        Background.color = new Color(tempColor.r, tempColor.g, tempColor.b, .33f);
        AmountText.color = tempColor;
        AmountText.text = IsResourceFull(Type) ? Localization.GetLocalization(1) : Amount.ToString();

        Destroy(transform.parent.gameObject, 1f);
    }

    bool IsResourceFull(ResourceTypes Type)
    {
        PlayerController playerRef = FindObjectOfType<PlayerController>();
        if (playerRef != null)
        {
            ResourceOwner ownerRef = playerRef.GetComponent<ResourceOwner>();
            if (ownerRef != null)
            {
                // Full means the current amount is at or above capacity. With no player or no
                // ResourceOwner, the check reports not full.
                return ownerRef.ResourceHaul.GetResourceCapacity(Type) <= ownerRef.ResourceHaul.GetResource(Type);
            }
        }

        return false;
    }

    Sprite GetIconForType(ResourceTypes Type)
    {
        Sprite tempSprite = null;

        // Loads from Resources under Icons/Resource, using the lower-cased enum name followed by
        // _sign.
        tempSprite = Resources.Load<Sprite>("Icons/Resource/" + Type.ToString().ToLower() + "_sign");

        return tempSprite;
    }

    Color GetColorForType(ResourceTypes Type)
    {
        // Colors are indexed by the enum's integer value. A value past the end of the array gets
        // Color.clear, which leaves the text invisible and the background a faint black.
        if (_Colors.Length > (int)Type)
        {
            return _Colors[(int)Type];
        }
        return Color.clear;
    }
}
