/*
 * Turns contact from any collider whose root object has a PlayerController into a currency grant.
 * The pickup flags itself picked, plays its sound at the player, shows a floating amount label and
 * adds CurrencyAmount of CurrencyType through the store inventory. The label hangs on a temporary
 * holder object that removes itself after one second.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;

public class CurrencyPickup : Pickup
{
    public string CurrencyType;
    public int CurrencyAmount;
    public GameObject CurrencyPickupNotificationPrefab;

    //This is for currency pickups
    public override void OnPicked(Collider other)
    {
        if (other.transform.root.GetComponent<PlayerController>() != null)
        {
            Picked = true;
            AudioManager.PlaySoundOnTarget(this.gameObject, other.transform.root.gameObject, PickUpSound);
            CreatePickupNotification();
            StoreInventory.GiveItem(CurrencyType, CurrencyAmount);
            Destroy(gameObject, 0.1f);
        }
    }

    // This will create a Pickup Notification and som'at
    void CreatePickupNotification()
    {
        GameObject resourcePickup = Instantiate(CurrencyPickupNotificationPrefab) as GameObject;
        GameObject resourcePickupHolder = new GameObject("resourcePickupHolder");
        // Integer Random.Range excludes its maximum, so the holder is placed -10 to 9 units off on
        // x and on z.
        resourcePickupHolder.transform.position = this.transform.position + 
            new Vector3(Random.Range(-10, 10), 0, Random.Range(-10, 10));
        // Tilts the holder 90 degrees about x so the label lies flat.
        resourcePickupHolder.transform.Rotate(new Vector3(90, 0, 0));
        // Passing false keeps the prefab's own local pose relative to the holder.
        resourcePickup.transform.SetParent(resourcePickupHolder.transform, false);
        Text resourcePickupText = resourcePickup.GetComponentInChildren<Text>();
        if (resourcePickupText != null)
        {
            resourcePickupText.text = CurrencyAmount.ToString();
        }
        // Destroying the holder also removes the label parented under it.
        Destroy(resourcePickupHolder.gameObject, 1);
    }
}
