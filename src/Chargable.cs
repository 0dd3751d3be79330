/*
 * Turns a fire command into a timed charge. OnFireWeapon raises the start event, and Update then
 * raises CurrentValue linearly from MinValue toward MaxValue. On reaching the maximum, the release
 * event passes the value to ChargedUsage.OnFireWeaponWithCharge. Both events are wired to this
 * component's own handlers in Start, so firing before Start has run finds no subscriber.
 */
using UnityEngine;

public class Chargable : WeaponUsage
{
    public float MaxValue;

    public float MinValue;

    public float TimeToCharge;

    public ChargeStartedEventHandler OnChargeStartedEventHandler;

    public ChargeReleasedEventHandler OnChargeReleasedEventHandler;
    
    private float CurrentValue;

    public WeaponUsage ChargedUsage;

    private bool IsCharging;

    private float ChargeStep;

    void Start()
    {
        IsCharging = false;
        OnChargeStartedEventHandler += OnChargeStartedHandler;
        OnChargeReleasedEventHandler += OnChargeReleasedHandler;
    }

    // Update is called once per frame
    void Update () 
    {
	    if(IsCharging)
        {
            // The value can pass MaxValue within one frame; the next frame clamps it to MaxValue
            // and releases.
            if(CurrentValue < MaxValue)
            {
                CurrentValue = CurrentValue + ChargeStep * Time.deltaTime;
            }
            else
            {
                this.IsCharging = false;
                CurrentValue = MaxValue;
                // A full charge is released as the charged shot.
                OnChargeReleasedEventHandler();
            }
        }
	}

    public void OnChargeStartedHandler()
    {
        this.CurrentValue = MinValue;
        // Units per second, so a full charge takes TimeToCharge seconds, e.g. Min 0, Max 10 and 2
        // s give 5 per second.
        this.ChargeStep = (MaxValue - MinValue) / TimeToCharge;

        this.IsCharging = true;
    }

    public void OnChargeReleasedHandler()
    {
        this.ChargedUsage.OnFireWeaponWithCharge(CurrentValue);
    }

    public override void OnFireWeapon(Weapon WeaponRef)
    {
        this.OnChargeStartedEventHandler();
    }

    public override void OnFireWeaponWithCharge(float Charge)
    {
        
    }
}
