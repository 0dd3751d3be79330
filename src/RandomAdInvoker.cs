using UnityEngine;

/// <summary>
/// Random Ad Invoker.
/// 
/// This script asks the ad service to show an ad by chance when it starts.
/// 
/// </summary>
public class RandomAdInvoker : MonoBehaviour
{
    AdService _AdServiceProvider;

    void Start()
    {
        // This expects an object tagged "Adservice" to exist. GetComponent is called on the result
        // of the find before any check.
        _AdServiceProvider = GameObject.FindGameObjectWithTag("Adservice").GetComponent<AdService>();

        if(_AdServiceProvider)
            _AdServiceProvider.RandomAdShowing();
    }       
}
