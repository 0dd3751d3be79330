/*
 * Initializes the Soomla profile library once, when this component starts.
 */
using Soomla.Profile;
using UnityEngine;

[AddComponentMenu("Scripts/Utilities/Soomla Profile Init")]
public class SoomlaProfileInit : MonoBehaviour
{       
    // Use this for initialization
    void Start()
    {       
        SoomlaProfile.Initialize();
    }
}
