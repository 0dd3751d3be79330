/*
 * Removes a projectile when its trigger meets something with another tag. An object named
 * ShockWave, or any destructable target, ends it with the optional effect. A Silencer on the
 * target either lets it pass or ends it without the effect. Removal waits DestructionDelay seconds
 * and can take the parent object instead.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(Collider))]
public class CollisionDestroy : MonoBehaviour
{
    public bool ParentDestroy;

    public float DestructionDelay;

    public GameObject DestructionEffect;

    void OnTriggerEnter(Collider collider)
    {
        // Colliders that share this object's tag never end the projectile.
        if (collider.tag == this.tag)
        {
            return;
        }

        if (collider.name == "ShockWave")
        {
            PlayDestructionEffect();
            DestructProjectile();
        }

        if (collider.tag == "Destructable" || collider.gameObject.GetComponent<Destructable>() != null)
        {
            var silencer = collider.GetComponent<Silencer>();

            if (silencer == null)
            {
                PlayDestructionEffect();
                DestructProjectile();
            }
            else if (!silencer.LetThrouhProjectiles)
            {
                DestructProjectile();
            }
            
        }

    }

    private void PlayDestructionEffect()
    {
        if (this.DestructionEffect != null)
        {
            Instantiate(this.DestructionEffect, this.transform.position, this.transform.rotation);
        }
    }

    private void DestructProjectile()
    {
        if (ParentDestroy)
        {
            // ParentDestroy needs this object to have a parent transform.
            Destroy(this.transform.parent.gameObject, DestructionDelay);
        }
        else
        {
            Destroy(this.gameObject, DestructionDelay);
        }
    }
}
