/*
 * Keeps a panel of weapon icons in step with the player's weapons and resources. On Start it finds
 * the player controller, subscribes to the pickup and loss events of its ResourceOwner, and
 * redraws once. After that, each of those events triggers a full redraw. A redraw matches every
 * child icon to an available weapon by name. A matching icon is fully opaque when the usage cost
 * is affordable and faded when it is not. Icons with no match are hidden.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("Scripts/GUI/Game Session/Weapon Info Panel GUI")]
public class WeaponInfoPanelGUI : MonoBehaviour {

    private PlayerController _ControllerRef;
    

	// Use this for initialization
	void Start ()
    {
        _ControllerRef = FindObjectOfType<PlayerController>();
        // Without a controller nothing is subscribed and the icons keep their scene state.
        if(_ControllerRef != null)
        {
            ResourceOwner owner = _ControllerRef.GetComponent<ResourceOwner>();
            if (owner != null)
            {
                owner.OnResourcePickup += OnResourcePickup;
                owner.OnResourceLost += OnResourceLost;
            }
            UpdateWeaponIcons();        
        }
	}

    private void OnResourcePickup(ResourceOwner Picker, ResourcePickup Pickup)
    {
        UpdateWeaponIcons();
    }

    private void OnResourceLost(ResourceOwner Loser)
    {
        UpdateWeaponIcons();
    }

    private void UpdateWeaponIcons()
    {
        // Enumerating a RectTransform yields its direct children, one icon each.
        foreach(RectTransform child in transform.GetComponent<RectTransform>())
        {
            bool exposed = false;
            //Iterate on available weapons
            if(_ControllerRef != null)
            {
                WeaponUser weaponUser = _ControllerRef.GetComponent<WeaponUser>();
                if(weaponUser != null)
                {
                    foreach(Weapon weapon in weaponUser.AvailableWeapons)
                    {
                        // Icon names carry an "Icon" marker, so "LaserIcon" matches a weapon named
                        // "Laser". Replace removes every occurrence of the marker.
                        if(weapon.Name == child.name.Replace("Icon", string.Empty))
                        {
                            Image iconImage = child.GetComponent<Image>();
                            ResourceOwner owner = _ControllerRef.GetComponent<ResourceOwner>();
                            if(owner != null && iconImage != null)
                            {
                                child.gameObject.SetActive(true);
                                Color newColor = Color.white;
                                // Alpha is 1 when the owner can pay the usage cost and 0.33 when
                                // it cannot.
                                newColor.a = owner.HasEnoughResource(weapon.UsageCost) ? 1.0f : 0.33f;

                                //Iterate and shade icons 
                                if(iconImage.color.a < newColor.a)
                                {
                                    Animator iAnimator = child.GetComponent<Animator>();
                                    if (iAnimator != null)
                                    {
                                        iAnimator.Play("weaponIconScale");
                                    }
                                }
                                iconImage.color = newColor; 
                                exposed = true;
                                // Only the first matching weapon is applied to each icon.
                                break;
                            }                            
                        }
                    }
                }
            }

            //Disable all others
            if (!exposed)
            {
                // An icon is also hidden when the WeaponUser, ResourceOwner or Image is missing.
                child.gameObject.SetActive(false);
            }
        }
    }
}
