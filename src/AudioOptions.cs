/*
 * Keeps two process-wide audio settings, music and sound, each a volume plus an enabled flag, and
 * applies them to the AudioSource on the same object. InitializeAudioOptions loads both from
 * CustomPlayerPrefs as "volume|enabled" strings, falls back to volume 1 and enabled when an entry
 * is missing, and saves if it had to fall back. SetAudioVolume and SetAudioEnabled change a
 * setting, save, and raise a shared static event. Every live component subscribes to that event in
 * Start and reapplies mute and volume from the setting named by its AudioTypeName. Until
 * InitializeAudioOptions runs, both settings are null, so the setters and components do nothing.
 */
using System;
using UnityEngine;

public delegate void OnAudioSettingsChangedEventHandler();

[RequireComponent(typeof(AudioSource))]
[AddComponentMenu("Scripts/Audio/Audio Options")]
public class AudioOptions : MonoBehaviour
{
    /// <summary>
    /// The audio Type's name. The Name attribute is used to know which volume value to use as a multiplier 
    /// </summary>
    [Tooltip("Possible values:\n - Music\n - Sound")]
    public string AudioTypeName;

    /// <summary>
    /// Shared by all instances and null until InitializeAudioOptions runs.
    /// </summary>
    private static AudioTypeData _MusicVolume;
    private static AudioTypeData _SoundVolume;

    public bool AffectedByGlobalVolume;

    public bool AffectedByTimeScale;

    private float _OriginalPitch;

    /// <summary>
    /// Each component adds its handler in Start and removes it in OnDestroy, so one setter call
    /// updates every live AudioSource.
    /// </summary>
    private static OnAudioSettingsChangedEventHandler _OnAudioSettingsChanged;

    public static void InitializeAudioOptions()
    {
        //Checks if any of the values wasn't stored in the player data
        //in that case it will store it after setting it up
        bool StoreData = false;

        //Music settings
        string[] Data = CustomPlayerPrefs.GetString("MusicVolume", string.Empty).Split('|');

        // Split returns at least one element, so a missing entry gives a single empty string and
        // takes the default branch; "0.5|True" gives Volume 0.5 and IsEnabled true.
        if (Data != null && Data.Length > 1)
        {
            _MusicVolume = new AudioTypeData();

            // An unparseable volume becomes 1, but the entry is not marked for re-saving.
            if (!float.TryParse(Data[0], out _MusicVolume.Volume))
            {
                _MusicVolume.Volume = 1;
            }

            _MusicVolume.IsEnabled = Data[1].ToLower() == "true";
        }
        else
        {
            _MusicVolume = new AudioTypeData();
            _MusicVolume.Volume = 1;
            _MusicVolume.IsEnabled = true;

            StoreData = true;
        }

        Data = null;

        //Sound settings
        Data = CustomPlayerPrefs.GetString("SoundVolume", string.Empty).Split('|');

        if (Data != null && Data.Length > 1)
        {
            _SoundVolume = new AudioTypeData();

            if (!float.TryParse(Data[0], out _SoundVolume.Volume))
            {
                _SoundVolume.Volume = 1;
            }

            _SoundVolume.IsEnabled = Data[1].ToLower() == "true";
        }
        else
        {
            _SoundVolume = new AudioTypeData();
            _SoundVolume.Volume = 1;
            _SoundVolume.IsEnabled = true;

            StoreData = true;
        }

        // Writes only when at least one entry fell back to defaults, and then rewrites both
        // entries.
        if (StoreData)
        {
            SaveData();
        }
    }

    private static void SaveData()
    {
        // Each setting goes both to Unity PlayerPrefs and to CustomPlayerPrefs; the bool
        // concatenates as "True" or "False", which the loader compares case-insensitively.
        PlayerPrefs.SetString("SoundVolume", _SoundVolume.Volume + "|" + _SoundVolume.IsEnabled);
        CustomPlayerPrefs.SetEntry("SoundVolume", _SoundVolume.Volume + "|" + _SoundVolume.IsEnabled);

        PlayerPrefs.SetString("MusicVolume", _MusicVolume.Volume + "|" + _MusicVolume.IsEnabled);
        CustomPlayerPrefs.SetEntry("MusicVolume", _MusicVolume.Volume + "|" + _MusicVolume.IsEnabled);

        PlayerPrefs.Save();
    }

    public static void SetAudioVolume(string Name, float Volume)
    {
        // Names other than "music" or "sound" (in any case) are ignored, with no save and no
        // notification.
        if (GetAudioDataByName(Name) != null)
        {
            GetAudioDataByName(Name).Volume = Volume;
            SaveData();

            if (_OnAudioSettingsChanged != null)
            {
                _OnAudioSettingsChanged();
            }
        }
    }

    public static void SetAudioEnabled(string Name, bool Enabled)
    {
        if (GetAudioDataByName(Name) != null)
        {
            GetAudioDataByName(Name).IsEnabled = Enabled;
            SaveData();

            if (_OnAudioSettingsChanged != null)
            {
                _OnAudioSettingsChanged();
            }
        }
    }

    public static AudioTypeData GetAudioDataByName(string Name)
    {
        // Matching is case-insensitive; a null Name throws on ToLower.
        switch (Name.ToLower())
        {
            case "music":
                return _MusicVolume;
            case "sound":
                return _SoundVolume;
        }

        return null;
    }

    // Use this for initialization
    void Start()
    {
        _OnAudioSettingsChanged += OnAudioSettingsChanged;

        if (audio != null)
        {
            // Captured once so that the time-scale adjustment in Update always scales from the
            // authored pitch instead of compounding.
            _OriginalPitch = audio.pitch;
        }

        SetupAudioSource();
    }

    void OnDestroy()
    {
        _OnAudioSettingsChanged -= OnAudioSettingsChanged;
    }

    // Update is called once per frame
    void Update()
    {
        if (audio != null && AffectedByTimeScale)
        {
            // Pitch follows time scale but never drops below half: with original pitch 1,
            // timeScale 0.2 gives 0.5 and timeScale 1.5 gives 1.5.
            audio.pitch = _OriginalPitch * Mathf.Max(0.5f, Time.timeScale);
        }
    }

    void OnAudioSettingsChanged()
    {
        // Unity's overloaded equality makes a destroyed component compare equal to null, so a
        // handler left on the static event does not touch a dead AudioSource.
        if (this != null)
        {
            SetupAudioSource();
        }
    }

    void SetupAudioSource()
    {
        if (audio != null)
        {
            AudioTypeData Data = GetAudioDataByName(AudioTypeName);

            if (Data != null)
            {
                // Mute is applied every time; volume is overwritten only when
                // AffectedByGlobalVolume is set, otherwise the source keeps its own volume.
                audio.mute = !Data.IsEnabled;

                if (AffectedByGlobalVolume)
                {
                    audio.volume = Data.Volume;
                }
            }
        }
    }
}

/// <summary>
/// GetAudioDataByName hands out the shared instance, so a caller that changes its fields alters the
/// setting directly without saving or notifying.
/// </summary>
[Serializable]
public class AudioTypeData
{
    public float Volume;
    public bool IsEnabled;
}
