/*
 * Base for collectible objects. A trigger contact is passed to the subclass's OnPicked, and
 * SetTarget makes Update steer the object across the horizontal plane toward a transform at
 * growing speed. Clearing the target lets the object keep gliding along its last heading while its
 * speed decays.
 */
using UnityEngine;

public abstract class Pickup : MonoBehaviour
{
	public GameObject OriginalSource;
	[SerializeField]
	public bool Picked;
	public AudioClip PickUpSound;

	private float _Acceleration;
	private float _Speed;
	private Transform _Target;
	private Vector3 _LastDirection;

	// Use this for initialization
	void Start ()
	{
		Picked = false;
	}

	void OnTriggerEnter(Collider other)
	{
		OnPicked(other);
	}

	public void SetTarget(Transform Target, float Acceleration)
	{
		_Target = Target;
		_Acceleration = Acceleration;
	}

	// Update is called once per frame
	void Update ()
	{
		if (_Target != null)
		{
			_LastDirection = (_Target.position - transform.position).normalized;
			_LastDirection.y = 0;
			transform.Translate(_LastDirection * _Speed * Time.deltaTime, Space.World);
			// Speed grows by Acceleration per second and is kept when the target changes.
			_Speed += _Acceleration * Time.deltaTime;
		}
		else if (_Speed > 0.1f)
		{
			// Lerping toward zero by deltaTime sheds a share of the speed each frame, and movement
			// stops once speed is 0.1 or less.
			_Speed = Mathf.Lerp(_Speed, 0, Time.deltaTime);
			transform.Translate(_LastDirection * _Speed * Time.deltaTime, Space.World);
		}
	}

	public abstract void OnPicked(Collider other);
}
