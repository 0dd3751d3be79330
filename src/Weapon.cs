/*
 * Fires a weapon subject to a cooldown. FireWeapon raises OnWeaponUsedEventHandler only when it
 * has a subscriber and no cooldown remains; it then restarts the cooldown and plays the sound.
 * Update counts the cooldown down and raises OnCoolDownEventHandler once it reaches zero. Start
 * subscribes the WeaponUsage component's OnFireWeapon and points the functionality component back
 * at this weapon.
 */
using UnityEngine;

public delegate void WeaponUsedEventHandler(Weapon WeaponRef);
public delegate void OnCoolDownEventHandler(Weapon WeaponRef);
public delegate void WeaponApplicationEvent(Weapon WeaponRef);

public class Weapon : MonoBehaviour
{
    public string Name;
    public Sprite Icon;
    public WeaponFunctionaity FunctionalityRef;
    public WeaponUsage WeaponUsageRef;
    public float CoolDown = 0f;
    public AudioClip WeaponSound;

    /// <summary>
    /// Amount of resource required to fire this weapon
    /// </summary>
    public ResourcePacket UsageCost;

    private float CurrentCoolDown = 0f;
    public WeaponApplicationEvent OnWeaponApplicationEventHandler;
    public OnCoolDownEventHandler OnCoolDownEventHandler;

    public event WeaponUsedEventHandler OnWeaponUsedEventHandler;

    public void FireWeapon()
    {
        if (OnWeaponUsedEventHandler != null && !IsOnCooldown())
        {
            OnWeaponUsedEventHandler(this);
            // A CoolDown of 0 leaves the weapon ready at once, and Update then never raises the
            // cooldown event.
            CurrentCoolDown = CoolDown;

            if (WeaponSound != null)
            {
                AudioManager.PlaySoundOnTarget(gameObject, gameObject, WeaponSound, false);
            }
        }
    }

    public bool IsOnCooldown()
    {
        return CurrentCoolDown > 0;
    }

    void OnTriggerEnter(Collider other)
	{
		
	}

	void Start()
	{
		CurrentCoolDown = 0;

		if(WeaponUsageRef == null)
		{
			WeaponUsageRef = gameObject.GetComponent<WeaponUsage>();
		}


		if(WeaponUsageRef != null)
		{
			OnWeaponUsedEventHandler += WeaponUsageRef.OnFireWeapon;
		}

		if(FunctionalityRef == null)
		{
			FunctionalityRef = gameObject.GetComponent<WeaponFunctionaity>();
		}

		if(FunctionalityRef != null)
		{
			FunctionalityRef.WeaponRef = this;
		}
	}

	void Update()
	{
        if (CurrentCoolDown > 0)
        {
            CurrentCoolDown -= Time.deltaTime;
            if (CurrentCoolDown <= 0)
            {
                // Snapping to zero ends the countdown, so the cooldown event fires only once per
                // cooldown.
                CurrentCoolDown = 0;

                if (OnCoolDownEventHandler != null)
                {
                    OnCoolDownEventHandler(this);
                }
            }
        }

    }
}
