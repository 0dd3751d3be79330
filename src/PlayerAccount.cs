/*
 * Unity component whose GameObject, once started, survives later scene loads.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Account/Player Account")]
public class PlayerAccount : MonoBehaviour {
    public bool ShowDebugGUI;
    
    void Start(){
	    // Otherwise loading another scene would destroy this object and its children.
	    DontDestroyOnLoad(gameObject);
    }
}
