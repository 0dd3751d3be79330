/*
 * A drop pickup flags itself picked only when it touches a DropPicker that is not OriginalSource,
 * the object it came from. Any other contact is only logged.
 */
using UnityEngine;

public class DropPickup : Pickup
{
    public string DropType;

    //This is for drop pickups
    public override void OnPicked(Collider other)
    {
        print("On pickup enter: " + other.name);
        DropPicker picker = other.GetComponent<DropPicker>();
        if (picker != null && other.gameObject != OriginalSource)
        {
            print("Collision with a DropPicker");
            this.Picked = true;
        }
        else
        {
            print("Object not DropPicker owner");
        }
    }


}
