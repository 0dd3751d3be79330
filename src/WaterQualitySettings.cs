/*
 * Stores the water quality choice and, at Start, instantiates the matching water prefab.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Utilities/Water Quality Settings")]

public class WaterQualitySettings : MonoBehaviour
{
    private static bool _UseHighQuality;
    public static bool UseHighQuality
    {
        get
        {
            // Reread from storage on every get, falling back to low quality when unset; the static
            // field only mirrors it.
            _UseHighQuality = CustomPlayerPrefs.GetBool("waterQuality", false);

            return _UseHighQuality;
        }
        set
        {
            _UseHighQuality = value;
            // Written to both stores as lowercase true or false, and both are saved at once.
            PlayerPrefs.SetString("waterQuality", _UseHighQuality.ToString().ToLower());

            CustomPlayerPrefs.SetEntry("waterQuality", _UseHighQuality);

            PlayerPrefs.Save();
            CustomPlayerPrefs.Save();

        }
    }

    public GameObject LowQualityWater;

    public GameObject HighQualityWater;

    void Start()
    {
        if (WaterQualitySettings.UseHighQuality)
        {
            Instantiate(this.HighQualityWater);
        }
        else
        {
            Instantiate(this.LowQualityWater);
        }
    }

}
