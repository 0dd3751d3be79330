using UnityEngine;

/// <summary>
/// Debug célból készített, harci események input visszajelzét szolgáló quadokat kezelő osztály
/// </summary>
public class DEBUG_QuadFlasher : MonoBehaviour
{
    public WeaponSlots AssociatedSlot;
    private float ActivationTimer;


    public PlayerController ActivationEventSource;

    /// <summary>
    /// Throws if ActivationEventSource is not assigned; the handler is never removed.
    /// </summary>
    void Start()
    {
        //Dia esemény figyelőhöz rendelem magam
        ActivationEventSource.OnWeaponSlotActivated += FlashQuad;
    }

    void Update()
    {
        // 0.15-ös limit, hogy ha menet közben módosítom a root object alpháját, akkor csak a white színű maradjon meg neki
        if (renderer.material.color.a > 0.15)
        {
            Color c = renderer.material.color;
            renderer.material.color = new Color(c.r, c.g, c.b, c.a - Time.deltaTime * 2);
        }
    }

    /// <summary>
    /// Villogtatja a materialc alpha value-ját, ha az indexelt slot triggerelve van
    /// </summary>
    /// <param name="weaponSlot"></param>
    private void FlashQuad(WeaponSlots weaponSlot)
    {
        print("flash quad: " + AssociatedSlot);
        
        if (weaponSlot == AssociatedSlot)
        {
            Color c = renderer.material.color;
            // A new flash only starts once the quad has mostly faded, so repeated fire events
            // every frame do not keep it fully lit.
            if (c.a < 0.2)
            {
                renderer.material.color = new Color(c.r, c.g, c.b, 0.8f);
            }
        }
    }
}
