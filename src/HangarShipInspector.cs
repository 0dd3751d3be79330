using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Class that allows free rotation of the player's ship when left in the hangar and not being worked on.
/// </summary>
[AddComponentMenu("Scripts/Utilities/Hangar Ship Inspector")]
public class HangarShipInspector : MonoBehaviour
{
	public float RotationSpeed = 60.0f;	// How fast the camera moves
	public float RotationDrag = 1.5f;	// Slows the camera down after you stop rotating it
	public float MaxRotationSpeed = 3.0f;	// Maximum amound of speed to lock to.
	
	public float CameraDistance = 17.5f;	// The distance from the object that the camera runs along
	
	public float AllowedBottomAngle = 10.0f; // The maximum angle allowed to look up
	public float AllowedUpperAngle  = 50.0f; // The maximum angle allowed to look down
	
	private float _XMomentum = 0.0f; // The amount of movement left at which the camera stops moving, for the x axis
	private float _YMomentum = 0.0f; // The amount of movement left at which the camera stops moving, for the y axis
	
	public Vector3 DisplayPosition = Vector3.zero;
	public Vector3 DisplayRotation = Vector3.zero;
	
	private const int TOUCH_BUFFER_CAPACITY = 5;	// Determines how precise our average is.
	private List<Vector2> _TouchBuffer = new List<Vector2>(5);	// Contains a bunch of touch deltas that are averaged.
	private List<float> _BufferedDeltaTimes = new List<float>(5);
	private float _LastRotationTime;
	/// <summary>
	/// The component removes itself outside scenes with a HangarInspectGUI, so DrawShip can attach
	/// it anywhere safely.
	/// </summary>
	void Start()
	{
		// If we are not in the Hangar, then destroy this script
		if(FindObjectOfType<HangarInspectGUI>() == null)
		{
			Destroy(this);
			return;
		}
		
		// Cache the camera's transform, as we'll be accessing it a lot
		_CameraTransform = Camera.main.transform;
		
		// Set the camera's position to it's object
		SetCamera();
		
		// Set our last touch time to now
		_LastRotationTime = Time.time;
	}
	
	/// <summary>
	/// Enabling restarts the rotation loop only while unlocked. ToggleRotationLock disables the
	/// component on lock, and that ends the coroutine's while(enabled) loop.
	/// </summary>
	void OnEnable()
	{
		if(_CanRotate)
		{
			StopAllCoroutines();
			StartCoroutine(RotateUpdate());
		}
	}
	
	/// <summary>
	/// The lock flag is static and shared by every inspector. It survives scene loads unless reset
	/// in OnDestroy.
	/// </summary>
	static bool _CanRotate = true;
	public static bool IsCameraLocked
	{
		get
		{
			return !_CanRotate;
		}
	}

	/// <summary>
	/// Releases the rotation lock when the game is switching scenes.
	/// </summary>
	void OnDestroy()
	{
		// The lock is released only on a scene change, so a locking window can't carry the lock
		// into the next hangar visit.
		if(Application.isLoadingLevel)
		{
			_CanRotate = true;
		}
	}
	
	Transform _CameraTransform;
	/// <summary>
	/// If the camera is looking straight ahead when it starts to travel around the object, it will lookAt() the object without
	/// doing this. This prevents the camera from locking onto the object, and go to look at the object as though it was a circular motion.
	/// It also doesn't allow us to tilt the camera too much, as we'll look underneath the ship on all of the wonky axis.
	/// </summary>
	void ClampCameraRotation()
	{
		// Get the camera's euler angles
		Vector3 localAngle = _CameraTransform.localEulerAngles;
		// Since we're not allowing rotation on the Z axis, set it to 0
		localAngle.z = 0;
		
		// Clamp the bottom
		if(localAngle.x > AllowedUpperAngle && localAngle.x < 180)
		{
			localAngle.x = AllowedUpperAngle;
			_CameraTransform.localEulerAngles = localAngle;
		}
		
		// Clamp the top
		else if(localAngle.x < 360 - AllowedBottomAngle && localAngle.x > 180)
		{
			localAngle.x = 360 - AllowedBottomAngle;
			_CameraTransform.localEulerAngles = localAngle;
		}
	}
	
	/// <summary>
	/// Determines where a touch hit.
	/// </summary>
	public static bool CheckIfGuiWasSelected()
	{
		return (
			UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject != null &&
			UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.GetComponent<RectTransform>() != null);
	}
	
	/// <summary>
	/// Sets the camera in place, every frame.
	/// </summary>
	void SetCamera()
	{
		// Set the x and y position of the camera to it's object's location
		_CameraTransform.position = this.transform.position;
		
		// Rotate the camera based upon rotation speed
		_CameraTransform.Rotate(_XMomentum, 0, 0, Space.Self);
		// Pitch uses self space and yaw uses world space, so yaw stays around the vertical axis
		// and the camera doesn't roll.
		_CameraTransform.Rotate(0, _YMomentum, 0, Space.World);
		
		// Clamp to keep the ship in full view.
		ClampCameraRotation();
		
		// Set the position of the camera to the correct distance from the object
		_CameraTransform.Translate(Vector3.back * CameraDistance);
	}
	
	/// <summary>
	/// Rotates the camera, using slingshot mechanics for the screen after a swipe, then slows down and stops the camera.
	/// </summary>
	IEnumerator RotateUpdate()
	{
		while(enabled)
		{
			// If the player is rotating the camera with either touch or a swipe motion
			if(Input.touchCount > 0)
			{
				// Determine if a GUI Button was selected, as we don't want updaets if it was
				if(!CheckIfGuiWasSelected())
				{
					// Cache the touch
					Touch touch = Input.GetTouch(0);
					
					// The buffer is trimmed, then refilled with the same current delta. It
					// therefore always holds five copies of the latest touch, and every entry
					// equals the average.
					while(_TouchBuffer.Count >= TOUCH_BUFFER_CAPACITY)
					{
						_TouchBuffer.RemoveAt(_TouchBuffer.Count -1);
						_BufferedDeltaTimes.RemoveAt(_BufferedDeltaTimes.Count -1);
					}
					
					while(_TouchBuffer.Count < TOUCH_BUFFER_CAPACITY)
					{
						_TouchBuffer.Insert(0, touch.deltaPosition);
						_BufferedDeltaTimes.Insert(0, touch.deltaTime);
					}
					
					// Get the average touch delta.
					Vector2 avgTouchDelta = Vector2.zero;
					foreach(Vector2 deltaPos in _TouchBuffer)
					{
						avgTouchDelta += deltaPos;
					}
					
					avgTouchDelta.x /= (_TouchBuffer.Count);
					avgTouchDelta.y /= (_TouchBuffer.Count);
					
					// If case was triggered in the past because X was near 0
					// Allows recovery through the toggle.
					if(Mathf.Abs(_TouchBuffer[2].x) < Mathf.Abs(avgTouchDelta.x * 2.0f))
					{
						// Increment YMomentum by taking the RotationSpeed and multiplying it by 
						// the amount of time inbetween now and the last update.
						_YMomentum += RotationSpeed * _TouchBuffer[2].x * _BufferedDeltaTimes[2] * Time.deltaTime;
						_YMomentum = Mathf.Max(-MaxRotationSpeed, Mathf.Min(_YMomentum, MaxRotationSpeed));
					}
					if(Mathf.Abs(_TouchBuffer[2].y) < Mathf.Abs(avgTouchDelta.y * 2.0f))
					{
						// Same as the above, but for the x axis.
						_XMomentum -= RotationSpeed * _TouchBuffer[2].y * _BufferedDeltaTimes[2]  * Time.deltaTime;
						_XMomentum = Mathf.Max(-MaxRotationSpeed, Mathf.Min(_XMomentum, MaxRotationSpeed));
					}
					
					_LastRotationTime = Time.time;
				}
			}

			// Check to see if it's been 5+ seconds since the player last rotated, and if so, then
			// attempt slow rotation.
			else if(Time.time > _LastRotationTime + 5.0f && _CameraTransform != null)
			{
				// Set the camera's position to the ship (so the camea doesn't pan)
				_CameraTransform.position = this.transform.position;
				
				// Rotate by 8 degrees per second.
				_CameraTransform.Rotate(0, -8  * Time.deltaTime, 0, Space.World);
				// Now that the camera is facing towards the ship, push it back into place.
				_CameraTransform.Translate(Vector3.back * CameraDistance);
			}
			
			// If either the X or Y value is above or below 0, run update rotation
			if((Mathf.Abs(_XMomentum) > 0.1f) || (Mathf.Abs(_YMomentum) > 0.1f))
			{
				// Decay rotation speed, so it eventually reaches 0
				_XMomentum = Mathf.Lerp(_XMomentum, 0.0f, RotationDrag * Time.deltaTime);
				// Lerping toward zero by RotationDrag times deltaTime decays momentum by about
				// 2.5% per frame at 60 fps. Below 0.1 the camera stops updating.
				_YMomentum = Mathf.Lerp(_YMomentum, 0.0f, RotationDrag * Time.deltaTime);
				
				// Set the camera with the new values
				SetCamera();
			}
			
			// Waiting for end of frame runs the loop once per rendered frame, after other updates
			// have moved the ship.
			yield return new WaitForEndOfFrame();
		}
	}
	
	/// <summary>
	/// Toggles the rotation lock on the camera.
	/// </summary>
	public static void ToggleRotationLock(bool LockRotation)
	{
		HangarShipInspector HSI = FindObjectOfType<HangarShipInspector>();
		if(HSI != null)
		{
			// Get the generator camera handler
			GeneratorCameraHandler GCH = FindObjectOfType<GeneratorCameraHandler>();
			// While the generator is focused, lock requests are ignored, so neither the flag nor
			// the enabled state changes.
			if(GCH != null && GCH.IsGeneratorFocused)
			{
				// Don't do anything if we have the generator focued
				return;
			}

			_CanRotate = !LockRotation;
			// Disabling the component also makes the running RotateUpdate loop exit on its next
			// check.
			HSI.enabled = !LockRotation;
			
			// If we're allowed to rotate, restart the rotation update.
			if(_CanRotate)
			{
				HSI.StopAllCoroutines();
				HSI.StartCoroutine(HSI.RotateUpdate());
			}
		}
	}
}
