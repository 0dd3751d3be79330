using UnityEngine;
using System.Collections;

/// <summary>
/// OnDestroyed subscribers such as the rocket handler receive the Destructable that raised it.
/// </summary>
public delegate void DestroyEventHandler(Destructable source);
public delegate void DestructionEventHandler(Destructable source);

public delegate void DamageEventHandler(Destructable source, int damageAmount);
public delegate void HealEventHandler(Destructable source, int healAmount);

//Since We can't subclass an interface from a class
//it's only possible to do this
public class Destructable : MonoBehaviour
{
    //Types of entities: Player, Enemy
    public string Type;

    //Health points
    [SerializeField]
    private int _HP;

    public AudioClip OnDamageSound;

    public AudioClip OnDestructionSound;

    //HP doesn't scale proportionally with the size of the object
    public int MaxHP;

    public int HP
    {
        get
        {
            return _HP;
        }
        protected set
        {
            // HP is always kept between 0 and MaxHP; overheal and overkill are clamped.
            _HP = Mathf.RoundToInt(Mathf.Clamp(value, 0, MaxHP));
        }
    }

    //one time event that occurs when the object is about to be destroyed
    public event DestructionEventHandler OnDestruction;

    //one time event that ocurrs right before the object is destroyed
    public event DestroyEventHandler OnDestroyed;

    //destroyed the object
    public bool IsDestroyedOnDestruction;

    public GameObject DestructionEffect;

    public Transform DestructionEffectParent;

    public GameObject DestructionParent;

    public float DestuctionDelay;

    // receives an event that signals every time the object is damaged
    public event DamageEventHandler OnDamage;

    public event HealEventHandler OnHeal;

    /// <summary>
    /// Seconds between repeated contact damage while a trigger stays overlapped.
    /// </summary>
    private float TriggerStayTickRate = 0.2f;

    private float TriggerStayNextTick;

    [SerializeField]
    private bool Invulnerable;

    public bool IsInvulnerable
    {
        get { return Invulnerable; }
    }

    // Use this for initialization
    void Start()
    {
        HP = MaxHP;

        if (DestructionParent == null)
        {
            DestructionParent = this.gameObject;
        }
    }

    void OnDestroy()
    {
        if (OnDestroyed != null)
        {
            OnDestroyed(this);
        }
    }

    /// <summary>
    /// Entering a trigger always deals damage, whatever the stay-tick timer says.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        DamageByOtherDestructable(other.gameObject);
    }

    void OnTriggerStay(Collider other)
    {
        if (Time.time > TriggerStayNextTick)
        {
            DamageByOtherDestructable(other.gameObject);
        }
    }

    public static bool IsGameObjectDestructable(GameObject other)
    {
        return other.GetComponent<Destructable>() != null;
    }

    //Process damages if the objects are not tagged as the same thing
    void DamageByOtherDestructable(GameObject other)
    {
        // Objects sharing a tag never damage each other, so allies are unaffected.
        if (other.tag == this.gameObject.tag)
            return;
        
        if (IsGameObjectDestructable(other))
        {
            Damage(1);
            TriggerStayNextTick = Time.time + TriggerStayTickRate;
        }
    }

    //Generic damage function. Must be the source of custom behaviours
    void AdjustHP(int newHPValue)
    {
        int oldHP = HP;

        HP = newHPValue;

        if (newHPValue < oldHP)
        {
            //In case something needs to be done when damaged
            if (OnDamage != null)
            {
                OnDamage(this, oldHP - newHPValue);
                // The damage sound plays only when something subscribes to OnDamage.
                if (OnDamageSound != null)
                {
                    AudioManager.PlaySoundOnTarget(this.gameObject, this.gameObject, OnDamageSound, false);
                }
            }
        }
        else if (newHPValue > oldHP)
        {
            if (OnHeal != null)
            {
                OnHeal(this, newHPValue - oldHP);
            }
        }
        else
        { 
            //No HP were changed, do nothing
        }

        if (HP == 0 && oldHP > 0)
        {
            //In case something needs to be done before the object is destroyed
            if (OnDestruction != null)
            {
                OnDestruction(this);
            }

            //Destroy the gameObject
            if (IsDestroyedOnDestruction)
            {
                if (DestructionEffect != null)
                {
                    // The effect keeps its prefab rotation rather than this object's rotation.
                    GameObject DestructionFX = Instantiate(DestructionEffect, transform.position, DestructionEffect.transform.rotation) as GameObject;

                    if (DestructionFX != null)
                    {
                        if (DestructionEffectParent != null)
                        {
                            DestructionFX.transform.SetParent(DestructionEffectParent);
                        }

                        AudioManager.PlaySoundOnTarget(this.gameObject, DestructionFX, OnDestructionSound, false);
                    }
                }
                
                // Destroys DestructionParent, which Start defaults to this object, so a whole
                // enemy root can be removed.
                Destroy(DestructionParent);
            }
            else { /*Do not destroy the gameObject*/ }
        }
        else 
        { 
            //HP index between 0 and MaxHP, do nothing
        }
    }

    public void Damage(int damageAmount)
    {
        // Healing ignores invulnerability; only damage is blocked.
        if(!Invulnerable)
            AdjustHP(HP - damageAmount);
    }

    public void Heal(int healAmount)
    {
        AdjustHP(HP + healAmount);
    }

    public void ToggleInvulnerablity(bool Enabled)
    {
        Invulnerable = Enabled;
    }

    //Tells the Destructable component to be invulnerable for duration time
    public void SetInvoulnerability(float duration)
    {
        StartCoroutine(SetInvoulnerabilityAsync(duration));
    }

    /// <summary>
    /// When it ends it clears invulnerability even if ToggleInvulnerablity set it meanwhile.
    /// </summary>
    IEnumerator SetInvoulnerabilityAsync(float duration)
    {
        Invulnerable = true;

        yield return new WaitForSeconds(duration);

        Invulnerable = false;
    }
}
