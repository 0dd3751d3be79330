/*
 * Keeps one beam object alive while fire commands keep arriving. The first command spawns
 * ProjectileBurst at the point GetControlLayerPoint returns, turns it to the weapon's yaw, binds
 * it to the weapon and gives it a copy of the weapon's functionality. Every command, first or
 * repeated, then calls WeaponFired, so a damage functionality hits what it overlaps. Update
 * removes the beam once LaserLifetime passes without a new command, and the next command spawns a
 * fresh beam.
 */
using UnityEngine;

public class LaserUsage : WeaponUsage
{
    public GameObject ProjectileBurst;

    private Weapon WeaponObject;

    private GameObject CurrentBurst;

    private WeaponFunctionaity CurrentFunctionality;

    public float LaserLifetime;

    private float LastFire;

    private bool FireOn;

    public override void OnFireWeapon(Weapon WeaponRef)
    {
        // An uncharged shot adds nothing to the copied damage.
        this.HandleFireWeapon(0);
    }

    public override void OnFireWeaponWithCharge(float Charge)
    {
        HandleFireWeapon(Charge);
    }

    private void HandleFireWeapon(float Charge)
    {
        print("HandleFireWeapon");
        this.FireOn = true;

        this.LastFire = Time.time;

        // The Weapon is looked up on this object on first use; without one, no beam is spawned.
        if (this.WeaponObject == null)
        {
            this.WeaponObject = gameObject.GetComponent<Weapon>();
        }

        if (this.CurrentBurst == null)
        {
            print("CurrentBurst == null");
            if (this.ProjectileBurst != null && this.WeaponObject != null)
            {
                this.CurrentBurst = Instantiate(this.ProjectileBurst,
                    GetControlLayerPoint(),
                    Quaternion.identity) as GameObject;

                // Only the yaw is taken, so the beam stays level whatever the weapon's pitch and
                // roll.
                this.CurrentBurst.transform.rotation = Quaternion.Euler(0f, WeaponObject.transform.rotation.eulerAngles.y, 0f);

                var binder = this.CurrentBurst.GetComponent<ObjectBinder>();

                if (binder != null)
                {
                    binder.ObjectToBind = this.WeaponObject.gameObject;
                }

                if (CurrentBurst != null)
                {
                    DecorateDamageFunctionality(CurrentBurst, Charge);

                }

                CurrentFunctionality = CurrentBurst.GetComponent<WeaponFunctionaity>();

                if(CurrentFunctionality != null && CurrentFunctionality is DamageFunctionality)
                {
                    (CurrentFunctionality as DamageFunctionality).WeaponFired();
                }
            }
        }
        else
        {
            if(CurrentFunctionality != null && CurrentFunctionality is DamageFunctionality)
            {
                (CurrentFunctionality as DamageFunctionality).WeaponFired();
            }
        }
    }

    public Vector3 GetControlLayerPoint()
    {
        var controlRayPoint =
            CameraAlignedCollider.GetControlPlayePoint(
                this.WeaponObject.transform.position,
                Camera.main.transform.position,
                this.WeaponObject.transform.position);

        return controlRayPoint.point;
    }

    private void DecorateDamageFunctionality(GameObject newBurst, float charge)
    {

        if (this.CurrentBurst != null)
        {
            var factory = newBurst.GetComponent<WeaponFunctionaity>();
            if (factory == null)
            {
                newBurst.tag = this.WeaponObject.tag;

                foreach (
                    var functionality in
                        this.WeaponObject.gameObject.GetComponents<WeaponFunctionaity>())
                {
                    // The loop breaks after one pass, so only the first WeaponFunctionaity on the
                    // weapon is copied; the copy is added by type name and filled in by the
                    // original.
                    newBurst.AddComponent(functionality.GetType().ToString());

                    var newFunctionality = newBurst.GetComponent(functionality.GetType().ToString()) as WeaponFunctionaity;

                    functionality.InitializeWeaponFunctionality(newFunctionality, charge);

                    break;
                }
            }
            else
            {
                CurrentFunctionality = factory;
            }
        }
    }

    void Update()
    {
        if (!this.FireOn) return;

        // E.g. a lifetime of 0.3 with the last command at 5.0 removes the beam on the first frame
        // after 5.3.
        if (this.CurrentBurst != null && this.LastFire < Time.time - this.LaserLifetime)
        {
            Destroy(this.CurrentBurst);
            CurrentFunctionality = null;
        }
    }
}
