/*
 * Holds icon state: availability shows or hides the whole object, and activity tints the Image
 * white or gray. The flags record the last values set.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class WeaponAvailabilityIcon : MonoBehaviour 
{
    public bool Available;
    public bool Active;

    public void SetAvailable(bool available)
    {
        gameObject.SetActive(available);
        Available = available;
    }

    public void SetActive(bool active)
    {
        GetComponent<Image>().color = active ? Color.white : Color.gray;
        Active = active;
    }
}
