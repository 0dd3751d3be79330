/*
 * Plays a click sound on each press of the Button on this object by spawning a short-lived object
 * that carries an AudioSource and an AudioOptions set to the Sound category.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
[AddComponentMenu("Scripts/Audio/ Button Sound Player")]
public class ButtonSoundPlayer : MonoBehaviour
{

    public AudioClip ButtonSound;
    private static float _Volume = 0.25f;

    // Use this for initialization
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(OnButtonClicked);
    }
    
    void OnButtonClicked()
    {
        GameObject SoundObj = new GameObject("soundObject");
        SoundObj.AddComponent<AudioSource>();
        AudioOptions AO = SoundObj.AddComponent<AudioOptions>();
        AO.AudioTypeName = "Sound";
        DontDestroyOnLoad(SoundObj);
        // The object survives scene loads, so a click that loads a scene does not cut the sound;
        // it is removed after two seconds whatever the clip's length.
        Destroy(SoundObj, 2.0f);
		SoundObj.audio.volume = _Volume;
        SoundObj.audio.clip = ButtonSound;
        SoundObj.audio.Play();
    }
}
