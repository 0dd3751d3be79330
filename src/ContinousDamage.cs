/*
 * Deals Damage to this object's Destructable every DamageTimeInterval seconds. Once Time.time
 * passes DamageDuration, which holds an absolute end time rather than a length, it raises
 * OnIntervalEndEvent and removes itself.
 */
using UnityEngine;

public delegate void IntervalEndEventHandler();

public class ContinousDamage : MonoBehaviour 
{
    public int Damage;

    public float DamageDuration;

    public float DamageTimeInterval;

    public float NextDamage;

    public IntervalEndEventHandler OnIntervalEndEvent;

    public void ApplyDamage()
    {
        Destructable Target = GetComponent<Destructable>();
        if (Target != null)
        {
            Target.Damage(Damage);
        }
    }

    // Use this for initialization
    void Start()
    {
        NextDamage = Time.time + DamageTimeInterval;
    }

    // Update is called once per frame
    void Update()
    {
        // Each next tick is counted from the frame that fired, so slow frames push later ticks
        // back.
        if (NextDamage < Time.time)
        {
            ApplyDamage();
            NextDamage = Time.time + DamageTimeInterval;
        }

        if(Time.time > DamageDuration)
        {
            if (OnIntervalEndEvent != null)
                OnIntervalEndEvent();

            // Only this component is removed; the damaged object stays.
            Destroy(this);
        }
    }

}
