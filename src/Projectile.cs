using UnityEngine;
using System.Collections.Generic;

public class Projectile : WeaponUsage
{
    /// <summary>
    /// Prefab spawned on each shot; its leaf objects receive the weapon's functionality.
    /// </summary>
    public GameObject ProjectileBurst;
    /// <summary>
    /// When set, every spawned burst is tracked and destroyed together with this component.
    /// </summary>
    public bool DestroyProjectilesOnDestruction;

    // used to build a list of projectiles that are created on weapon fire
    private List<GameObject> _ProjectileList = new List<GameObject>();

    private int CurrentBurst;
    private List<float> BurstIntervals;
    private Weapon WeaponObject;

    /// <summary>
    /// Entries can already be destroyed elsewhere, so each is checked against null first.
    /// </summary>
    private void OnDestroy()
    {
        foreach (GameObject Projectile in _ProjectileList)
        {
            if (Projectile != null)
            {
                Destroy(Projectile);
            }
        }
    }

    private void FireCurrentBurst()
    {

    }

    public override void OnFireWeapon(Weapon WeaponRef)
    {
        HandleFireWeapon(0f);
    }

    public override void OnFireWeaponWithCharge(float Charge)
    {
        HandleFireWeapon(Charge);
    }

    /// <summary>
    /// The Weapon is looked up lazily on the first shot and cached; with no Weapon or no burst
    /// prefab, firing does nothing.
    /// </summary>
    private void HandleFireWeapon(float Charge)
    {
        if(WeaponObject == null)
        {
            WeaponObject = gameObject.GetComponent<Weapon>();
        }

        if(ProjectileBurst != null && WeaponObject != null)
        {
            // Spawns on the control plane under the weapon, then keeps only the weapon's yaw so
            // bursts stay flat.
            GameObject NewProjectile = Instantiate(ProjectileBurst, GetControlLayerPoint(), Quaternion.identity) as GameObject;
           
            NewProjectile.transform.rotation = Quaternion.Euler(0f, WeaponObject.transform.rotation.eulerAngles.y, 0f);

            if(DestroyProjectilesOnDestruction)
            {
                _ProjectileList.Add(NewProjectile);
            }

            if(NewProjectile != null)
            {
                DecorateDamageFunctionality(NewProjectile, Charge);
            }
        }
    }

    /// <summary>
    /// Gets the position of weapon on control plane
    /// </summary>
    /// <returns>The first free slot position on control layer</returns>
    public Vector3 GetControlLayerPoint()
    {
        // Needs WeaponObject set; HandleFireWeapon assigns it before calling this.
        return CameraAlignedCollider.GetControlPlayePoint(WeaponObject.transform.position, Camera.main.transform.position, WeaponObject.transform.position).point;
    }

    /// <summary>
    /// Method recursively searches through burst hierarchy and adds weapon functionality to its leaf objects
    /// </summary>
    /// <param name="newBurst">Instantiated bullet burst or its child</param>
    /// <param name="charge">Power of charge</param>
    private void DecorateDamageFunctionality(GameObject newBurst, float charge)
    {
        if (newBurst != null)
        {
            //if new burst object has children

            if(newBurst.transform.childCount > 0)
            {
                //iterate and call method recursively with game object of child transform
                foreach(Transform currentChildTransform in newBurst.transform)
                {
                    // Only leaf objects are decorated; parents serve as grouping nodes.
                    DecorateDamageFunctionality(currentChildTransform.gameObject, charge);
                }
            }
            else
            {
                // Leaves take the weapon's tag, so hits can be told apart by owner.
                newBurst.tag = WeaponObject.tag;

                foreach (WeaponFunctionaity currentComponent in WeaponObject.GetComponents<WeaponFunctionaity>())
                {
                    newBurst.AddComponent(currentComponent.GetType().ToString());
                    WeaponFunctionaity newComponentInstance = newBurst.GetComponent(currentComponent.GetType().ToString()) as WeaponFunctionaity;
                    currentComponent.InitializeWeaponFunctionality(newComponentInstance, charge);
                    // Only the first WeaponFunctionaity found on the weapon is copied onto each
                    // leaf.
                    break;
                }
            }

        }
    }
}
