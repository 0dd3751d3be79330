/*
 * Displays one resource type: its localized name, a "stored  /  capacity" count read from the
 * owner account, and an icon. InitializeRow stores the type and owner and starts the SetRow
 * coroutine, and OnResourceHarvested reruns it to refresh the same row.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[AddComponentMenu("Scripts/GUI/Resource Storage/Resource Row GUI")]
public class ResourceRowGUI : MonoBehaviour
{
    private ResourceTypes _RepresentedType;
    private ResourceStorageOwnerAccount _ResourceOwner;

    public Image ResourceIcon;
    public LocalizedLabelGUI NameText;
    public Text QuantityText;

    public void InitializeRow(ResourceTypes ResourceType, ResourceStorageOwnerAccount ResourceOwner)
    {
        _RepresentedType = ResourceType;
        _ResourceOwner = ResourceOwner;

        StartCoroutine(SetRow());
    }

    private void OnResourceHarvested()
    {
        StartCoroutine(SetRow());
    }

    IEnumerator SetRow()
    {
        // load the loc id
        NameText.SetLocalization(LocalizationUtils.GetResourceLocalizationID(_RepresentedType));

        // load the quantity
        int resourceAmount = 0;
        int maxAmount = 0;
        // With no owner, both numbers stay at 0 and the text reads "0  /  0".
        if(_ResourceOwner != null)
        {
            resourceAmount = _ResourceOwner.GetResource(_RepresentedType);
            maxAmount = _ResourceOwner.GetCapacity(_RepresentedType);
        }
        QuantityText.text = resourceAmount + "  /  " + maxAmount;

        // The icon is loaded one frame end later, after the text has been set.
        yield return new WaitForEndOfFrame();

        // load the icon
        Sprite icon = Resources.Load<Sprite>("Icons/Resource/" + _RepresentedType.ToString().ToLower() + "_sign");
        if(icon != null)
        {
            ResourceIcon.sprite = icon;
        }
    }
}
