using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This script lets you animate RenderSettings in-editor. It's especially useful
/// for programmers/artists who need to tweak lighting & fog to see realtime state changes.
/// 
/// Hey, animating skyboxes is cool, too.
/// </summary>
[AddComponentMenu("Scripts/Utilities/Render Settings Animator")]

public class RenderSettingsAnimator : MonoBehaviour
{
    public Color AmbientLight;

    public float FlareFadeSpeed;

    public float FlareStrength;

    public bool Fog;

    public Color FogColor;

    public float FogDensity;

    public float FogEndDistance;

    public FogMode FogMode;

    public float FogStartDistance;

    public float HaloStrength;

    public Material Skybox;

    // Use this for initialization
    private void OnEnable()
    {
        // make sure to store which settings the designers have carefully set up in the scene.
        AmbientLight = RenderSettings.ambientLight;

        // These fields are copied from RenderSettings on every enable, so any inspector edits made
        // while disabled are overwritten by the current scene values.
        FlareFadeSpeed = RenderSettings.flareFadeSpeed;

        FlareStrength = RenderSettings.flareStrength;

        Fog = RenderSettings.fog;

        FogColor = RenderSettings.fogColor;

        FogDensity = RenderSettings.fogDensity;

        FogEndDistance = RenderSettings.fogEndDistance;

        FogMode = RenderSettings.fogMode;

        FogStartDistance = RenderSettings.fogStartDistance;

        HaloStrength = RenderSettings.haloStrength;

        Skybox = RenderSettings.skybox;

        // begin animation.
        this.StopAllCoroutines();
        // Restarting the coroutine after stopping all others keeps only one copy of the loop
        // running, even if the component is enabled again.
        this.StartCoroutine(this.UpdateRenderSettings());
    }

    private IEnumerator UpdateRenderSettings()
    {
        // The loop ends once the component is disabled, and the last values written stay in
        // RenderSettings. Nothing here restores the captured values.
        while (this.enabled)
        {
            RenderSettings.ambientLight = AmbientLight;

            RenderSettings.flareFadeSpeed = FlareFadeSpeed;

            RenderSettings.flareStrength = FlareStrength;

            RenderSettings.fog = Fog;

            RenderSettings.fogColor = FogColor;

            RenderSettings.fogDensity = FogDensity;

            RenderSettings.fogEndDistance = FogEndDistance;

            RenderSettings.fogMode = FogMode;

            RenderSettings.fogStartDistance = FogStartDistance;

            RenderSettings.haloStrength = HaloStrength;

            RenderSettings.skybox = Skybox;

            // Values are pushed once per rendered frame. Editing a field in the inspector
            // therefore shows up on the next frame.
            yield return new WaitForEndOfFrame();
        }
    }
}
