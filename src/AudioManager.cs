/*
 * Provides a single audio manager that is built on first access, kept across scene loads, and used
 * by other code to play sounds on target objects and music on the main camera. The static
 * AudioManagerRef getter creates the manager, and PlaySoundOnTarget and the MusicOn/SoundsOn
 * properties all go through that instance. Setting either switch writes both values to PlayerPrefs
 * and CustomPlayerPrefs, but loading reads only CustomPlayerPrefs. Volumes are not stored.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Assigned only in the AudioManagerRef getter. Awake does not set it, so a manager placed in a
    /// scene by hand is never returned; the getter builds its own instead.
    /// </summary>
    static AudioManager _ActiveAudioManager;

    public float MusicVolume;
    public float SoundVolume;
    bool _MusicOn;
    bool _SoundsOn;

    AudioManager() { }


    public static AudioManager AudioManagerRef
    {
        get
        {
            // Unity's overloaded null check is also true for a destroyed component, so a new
            // manager object is built if the old one was destroyed.
            if (_ActiveAudioManager == null)
            {
                GameObject AudioManagerGameObject = new GameObject("AudioManager");
                AudioManagerGameObject.AddComponent<AudioManager>();
                DontDestroyOnLoad(AudioManagerGameObject);

                AudioManager tempRef = AudioManagerGameObject.GetComponent<AudioManager>();
                tempRef.LoadAudioSettings();
                if (tempRef != null)
                {
                    _ActiveAudioManager = tempRef;
                }
                else
                {
                    print("Audiomanager is null)");
                }
            }

            return _ActiveAudioManager;
        }
    }


    public bool MusicOn
    {
        get { return _MusicOn; }
        set
        {
            // Applies the switch at once: RequestPlayMusic(null) resumes the camera's music when
            // it is on and mutes it when it is off. Both switches are then saved.
            _MusicOn = value;
            RequestPlayMusic(null);
            SaveAudioSettings();
        }
    }
    public bool SoundsOn
    {
        get { return _SoundsOn; }
        set
        {
            // Only new play requests check this flag; sources that are already playing keep
            // playing.
            _SoundsOn = value;
            SaveAudioSettings();
        }
    }

    void Awake()
    {
        LoadAudioSettings();
        // These are set after the settings load and never come from stored values, so each new
        // manager starts at full volume.
        MusicVolume = 1.0f;
        SoundVolume = 1.0f;

    }

    public static void PlaySoundOnTarget(GameObject Requester, GameObject Target, AudioClip Sound, bool isLoop = false)
    {
        AudioManagerRef.RequestPlaySound(Requester, Target, Sound, isLoop);
    }

    /// <summary>
    /// Takes one of three paths on the target. An existing AudioSource given a clip plays it once
    /// at SoundVolume, ignoring isLoop. An existing AudioSource given no clip replays its assigned
    /// clip with the loop flag. A target with no AudioSource gets one set up with the clip, volume
    /// and loop flag.
    /// </summary>
    public void RequestPlaySound(GameObject Requester, GameObject Target, AudioClip Sound, bool isLoop)
    {
        if (SoundsOn && Target != null)
        {
            AudioSource TargetAudioSource = Target.GetComponent<AudioSource>();
            if (TargetAudioSource != null)
            {
                if (Sound != null)
                {
                    TargetAudioSource.PlayOneShot(Sound, SoundVolume);
                }
                else if (TargetAudioSource.clip != null)
                {
                    TargetAudioSource.loop = isLoop;
                    TargetAudioSource.Play();
                }
            }
            else
            {
                TargetAudioSource = Target.AddComponent<AudioSource>();
                TargetAudioSource.clip = Sound;
                TargetAudioSource.volume = SoundVolume;
                TargetAudioSource.mute = false;
                TargetAudioSource.loop = isLoop;
                TargetAudioSource.playOnAwake = false;
                TargetAudioSource.Play();
            }
        }
    }

    /// <summary>
    /// Music plays on the main camera's AudioSource, so a camera tagged as main must exist. A null
    /// Music keeps the current clip. If the camera has no AudioSource yet, the clip is taken from a
    /// MusicPlayer on the camera; with neither, the call returns without playing.
    /// </summary>
    public void RequestPlayMusic(AudioClip Music)
    {
        if (MusicOn)
        {
            AudioClip usedMusic = Music;
            AudioSource CamAudioSource = Camera.main.gameObject.GetComponent<AudioSource>();
            if(CamAudioSource == null && Music == null)
            {
                MusicPlayer tempPlayer = Camera.main.gameObject.GetComponent<MusicPlayer>();
                if(tempPlayer != null && tempPlayer.Music!= null)
                {
                    usedMusic = tempPlayer.Music;
                }
                else
                {
                    return;
                }
            }

            if (CamAudioSource == null && usedMusic != null)
            {
                CamAudioSource = Camera.main.gameObject.AddComponent<AudioSource>();
            }

            // The clip changes only when a different one is given. The source then loops at volume
            // 1 regardless of SoundVolume.
            if (usedMusic != null && usedMusic != CamAudioSource.audio.clip)
            {
                CamAudioSource.mute = true;
                CamAudioSource.audio.clip = usedMusic;
            }

            CamAudioSource.mute = false;
            CamAudioSource.playOnAwake = false;
            CamAudioSource.loop = true;
            CamAudioSource.volume = 1;
            CamAudioSource.Play();

        }
        else
        {
            // Turning music off only mutes the camera source; it does not stop it.
            AudioSource CamAudioSource = Camera.main.gameObject.GetComponent<AudioSource>();
            if (CamAudioSource != null)
            {
                CamAudioSource.mute = true;
            }
        }
    }


    void SaveAudioSettings()
    {
        print("Save");
        // PlayerPrefs stores the switches as bool.ToString strings, while CustomPlayerPrefs gets
        // the bool values.
        PlayerPrefs.SetString("soundenabled", SoundsOn.ToString());
        CustomPlayerPrefs.SetEntry("soundenabled", SoundsOn);
        PlayerPrefs.SetString("musicenabled", MusicOn.ToString());
        CustomPlayerPrefs.SetEntry("musicenabled", MusicOn);

        PlayerPrefs.Save();
        CustomPlayerPrefs.Save();
    }

    void LoadAudioSettings()
    {
        // Only CustomPlayerPrefs is read here; the PlayerPrefs copies written by SaveAudioSettings
        // are not used.
        _MusicOn = CustomPlayerPrefs.GetBool("musicenabled", true);
        _SoundsOn = CustomPlayerPrefs.GetBool("soundenabled", true);
    }
}
