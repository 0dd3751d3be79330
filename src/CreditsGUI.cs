/*
 * Credits screen behaviour: initializes localization on start and loads the Hangar level when
 * Escape or the back button is pressed.
 */
using UnityEngine;

public class CreditsGUI : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
        Localization.InitializeLocalization();	
	}
	
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnBackButtonClicked();
        }
    } 

    public void OnBackButtonClicked()
    {
        LoadingUtils.LoadLevel("Hangar");
    }
}
