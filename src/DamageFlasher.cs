using UnityEngine;
using System.Collections;

//Flashes an object when damaged
public class DamageFlasher : MonoBehaviour {

    public Destructable DamageTarget;
	
    //Set time Flashes are shown
    public float FlashTime;

    //What color the flash will be
    public Color DamageFlashColor;

    public Color HealFlashColor;

    /// <summary>
    /// Captured once in Start, so every flash restores this colour, even when flashes overlap.
    /// </summary>
    private Color OriginalColor;

    // Use this for initialization
    void Start()
    {
        //Get the object original color on start
        OriginalColor = renderer.material.color;

        DamageTarget.OnDamage += DamageIndication;
        DamageTarget.OnHeal += HealIndication;
    }

    //Receives Destructble's OnDamage event
    void DamageIndication(Destructable source, int damageAmount)
    {
        StartCoroutine(ObjectFlash(DamageFlashColor));
    }

    void HealIndication(Destructable source, int healAmount)
    {
        StartCoroutine(ObjectFlash(HealFlashColor));
    }

    /// <summary>
    /// Shows flashColor for FlashTime seconds, then snaps back to the colour captured in Start.
    /// </summary>
    IEnumerator ObjectFlash(Color flashColor)
    {
        //Flash
        renderer.material.color = flashColor;

        //Wait for the moment
        yield return new WaitForSeconds(FlashTime);

        //Return back to normal
        renderer.material.color = OriginalColor;
    }
}
