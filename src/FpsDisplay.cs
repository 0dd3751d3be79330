/*
 * Shows the current FPS and the lowest FPS seen on screen, and keeps its object alive across scene
 * loads. A coroutine started in OnEnable samples the rate into fields that OnGUI draws on every
 * GUI pass.
 */
using System;
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/Utilities/Fps Display")]
public class FpsDisplay : MonoBehaviour
{
    public bool PositionAsPercentage;
    public Vector2 DisplayPosition;
    public Color TextColor;

    public float UpdateInterval;
    public float LowestFpsDelay;

    GUIStyle style;
    Vector2 _ActualPosition;

    private float _LastFps;
    /// <summary>
    /// Starts at the largest float so the first sample taken after the delay always replaces it,
    /// and until then the label shows this huge value.
    /// </summary>
    private float _LowestFps = Single.MaxValue;

    void Start()
    {
        style = new GUIStyle();
        DontDestroyOnLoad(gameObject);
    }

    void OnEnable()
    {
        StartCoroutine(CountFps());
    }

    void OnGUI()
    {
        style.normal.textColor = TextColor;

        if (PositionAsPercentage)
        {
            // DisplayPosition (0.5, 0.1) on a 1920x1080 screen gives (960, 108).
            _ActualPosition.x = Screen.width * DisplayPosition.x;
            _ActualPosition.y = Screen.height * DisplayPosition.y;
        }
        else
        {
            _ActualPosition = DisplayPosition;
        }

        GUI.Label(new Rect(_ActualPosition.x, _ActualPosition.y, 200f, 30f), "FPS: " + _LastFps.ToString("0.00") + "\nLowest FPS: " + _LowestFps.ToString("0.00"), style);
    }

    IEnumerator CountFps()
    {
        float time = 0.0f;

        // Once the component is disabled the loop ends on its next pass, and OnEnable starts a new
        // one with time back at zero while _LowestFps keeps its value.
        while (enabled)
        {
            _LastFps = 1.0f / Time.smoothDeltaTime;

            // Skips the early slow frames. Here time sums the waits requested below, e.g. a
            // smoothDeltaTime of 0.02 s reads as 50 FPS.
            if (time > LowestFpsDelay)
            {
                _LowestFps = Mathf.Min(_LowestFps, _LastFps);
            }

            if (UpdateInterval > 0.0f)
            {
                time += UpdateInterval;
                yield return new WaitForSeconds(UpdateInterval);
            }
            else
            {
                time += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }
        }
    }
}
