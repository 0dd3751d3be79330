/*
 * Once Initialized, eases the object toward PushEndPosition each frame by covering a share of the
 * remaining gap, then removes this component when it is within NearenoughPosition.
 */
using UnityEngine;

public class Push : MonoBehaviour
{
	public float ForceMagnitude;
	public Vector3 PushDirection;
	public float PushLength;
	public bool Initialized;
	public float NearenoughPosition;
	public float PushSpeed;
	public Vector3 PushEndPosition;

	void Update()
	{
		if (Initialized) {
			transform.position = Vector3.Lerp(transform.position, PushEndPosition, PushSpeed * Time.deltaTime);
			float DistanceToEnd = (transform.position - PushEndPosition).magnitude;
			if (DistanceToEnd < NearenoughPosition) {
				Destroy (this);
			}
		}
	}
}
