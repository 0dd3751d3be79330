using UnityEngine;
using System.Collections;

public class DEBUG_Destructor : MonoBehaviour
{
    //Used to decide which Destructable to watch
    public Destructable DamageTarget;

    public Color DamageColor;

    public Color HealColor;

    // Use this for initialization
    void Start()
    {
        DamageTarget.OnDamage += DamageIndication;
        DamageTarget.OnHeal += HealIndication;
    }

    //Receives Destructble's OnDamage event
    void DamageIndication(Destructable source, int damageAmount)
    {
        StartCoroutine(ObjectFlash(DamageColor, 0.5f, 40));
    }

    void HealIndication(Destructable source, int damageAmount)
    {
        StartCoroutine(ObjectFlash(HealColor, 0.5f, 40));
    }

    /// <summary>
    /// Fades from flashColor back to the original colour in Stages steps across FlashTime; with 40
    /// stages over 0.5 s each step waits 0.0125 s. Overlapping flashes can capture an already
    /// tinted colour as the original.
    /// </summary>
    IEnumerator ObjectFlash(Color flashColor, float FlashTime, int Stages)
    {
        float progress = 0;

        //Get Original color
        Color originalColor = renderer.material.color;

        renderer.material.color = flashColor;

        //Granted this will run, let's run trough
        bool fadeProgress = true;

        while (fadeProgress)
        {
            //Fade back to the original color
            renderer.material.color = Color.Lerp(flashColor, originalColor, progress);

            //Increment timer
            progress += 1.0f / Stages;

            //check if flash should end
            if (progress >= 1)
            {
                fadeProgress = false;
            }

            //wait until next stage
            yield return new WaitForSeconds(FlashTime / Stages);
        }
    }
}
