using UnityEngine;
using System.Collections;

public class LifetimeController : MonoBehaviour
{
    //How long the explosion object should last.
    public float Lifetime = 10.0f;

    // Use this for initialization
    void Start()
    {
        //Destroy the objects after a moment
        StartCoroutine("DestroyTimer");
    }

    /// <summary>
    /// A StartCoroutine call made with a string can only be stopped with a matching string call.
    /// </summary>
    void OnDestroy()
    {
        //Stop the destroy timer
        StopCoroutine("DestroyTimer");
    }

    //Last for a few seconds
    IEnumerator DestroyTimer()
    {
        yield return new WaitForSeconds(Lifetime);   //Wait till the particle's time has passed.
        Destroy(this.gameObject);               //Destroy this gameObject.
    }
}
