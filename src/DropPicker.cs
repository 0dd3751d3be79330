/*
 * Forwards each DropPickup entering this object's trigger to the OnDropPicked subscribers and
 * plays the drop's sound. With no subscriber, nothing happens.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class DropPicker : MonoBehaviour
{
    public delegate void DropPickedEventHandler(DropPickup pickup);
    public event DropPickedEventHandler OnDropPicked;

    void OnTriggerEnter(Collider other)
    {
        DropPickup dropPickup = other.gameObject.GetComponent<DropPickup>();
        if (dropPickup != null && OnDropPicked != null)
        {
            OnDropPicked(dropPickup);

            AudioManager.PlaySoundOnTarget(other.gameObject, this.gameObject, dropPickup.PickUpSound);
        }
    }
}
