/*
 * Keeps a promo canvas across scene loads unless ShowOnlyOnce is set and the promo was already
 * dismissed. It enables the canvas when a scene with build index 1 or higher loads. A button press
 * opens the given URL, stores the seen flag and destroys the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class FoCPromoGUI : MonoBehaviour {

    public bool ShowOnlyOnce;


	// Use this for initialization
	void Start () {
	if(PlayerPrefs.GetInt("sawFocPromo", 0) == 0 || !ShowOnlyOnce)
        {
            DontDestroyOnLoad(gameObject);
        }
	}

    void OnLevelWasLoaded(int level)
    {
        if(level >=1)
        {
            GetComponent<Canvas>().enabled = true; 
        }
    }

    public void OnButtonPressed(string UrlToOpen)
    {
        if(!string.IsNullOrEmpty(UrlToOpen))
        {
            Application.OpenURL(UrlToOpen);
        }
        PlayerPrefs.SetInt("sawFocPromo", 1);
        Destroy(gameObject);
    }
}
