/*
 * Waits three seconds after the scene wakes, then loads the Hangar scene.
 */
using UnityEngine;

public class LandingScene : MonoBehaviour
{
	float LogInTime;
	void Awake()
	{
		LogInTime = Time.time + 3.0f;
	}
	
	void Update()
	{
		if( Time.time > LogInTime)
		{
			LoadingUtils.LoadLevel("Hangar");
		}
	}
}
