/*
 * Only a copy set up through InitializeAimController acts: each frame it calls PositionChanging,
 * and it calls SelectTarget while Target is null once TargetFindTime has passed.
 */
using UnityEngine;

public class AimController : MonoBehaviour
{
    public float AimPrecision;

    public float AimLag;

    public bool IsContrlolledObject;

    private GameObject Target;

    public float TargetFindTime;
    
    // Update is called once per frame
    void Update () 
    {
	    if (IsContrlolledObject)
        {
            PositionChanging();
            if(Target == null && TargetFindTime < Time.time)
            {
                SelectTarget();
            }
            
        }
	}

    void PositionChanging()
    {

    }

    void SelectTarget()
    {
        
    }

    void FindTarget()
    {

    }

    public void InitializeAimController(AimController AimControllerCopy)
    {
        AimControllerCopy.AimPrecision = AimPrecision;
        AimControllerCopy.AimLag = AimLag;
        // The template holds a delay and the copy gets an absolute time, e.g. a delay of 2 set at
        // Time.time 10 gives 12, which Update compares with Time.time.
        AimControllerCopy.TargetFindTime = TargetFindTime + Time.time;
        AimControllerCopy.IsContrlolledObject = true;
    }
}
