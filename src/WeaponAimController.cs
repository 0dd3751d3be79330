using UnityEngine;
using System.Collections;

/// <summary>
/// Class resposible for aiming any weapon
/// </summary>
[AddComponentMenu("Scripts/Weapon System/Weapon Aim Controller")]
public class WeaponAimController : MonoBehaviour
{
    /// <summary>
    /// Target of weapon aim
    /// </summary>
    [SerializeField]
    private Transform _Target;

    /// <summary>
    /// Transform of weapon
    /// </summary>
    [SerializeField]
    protected Transform _WeaponTransform;

    /// <summary>
    /// Rotation speed
    /// </summary>
    [SerializeField]
    private float _RotationSpeed = 0f;

    /// <summary>
    /// Angle limit
    /// </summary>
    [SerializeField]
    private float _AngleLimit = 0f;

    /// <summary>
    /// Name of target object
    /// </summary>
    [SerializeField]
    private string _TargetName = string.Empty;

    /// <summary>
    /// Determines if the weapon should rotate only on upward/downward axis
    /// </summary>
    [SerializeField]
    private bool _RotateOnlyOnY = false;

    /// <summary>
    /// Determines if weapon should use object root instead of parent base rotation
    /// </summary>
    [SerializeField]
    private bool _UseRootInsteadParent = false;

    /// <summary>
    /// Hold refence to parent transform
    /// </summary>
    protected Transform _ParentTransform;

    /// <summary>
    /// Called when the component is enabled
    /// </summary>
    void OnEnable()
    {
        // The coroutine starts again on every enable.
        StartCoroutine(UpdateRotation());
    }

    /// <summary>
    /// Gets the target object and links it with target's transform
    /// </summary>
    private void GetTarget()
    {
        if (_TargetName != string.Empty)
        {
            GameObject TargetObject = GameObject.Find(_TargetName);
            if (TargetObject != null)
            {
                _Target = TargetObject.transform;
            }
        }
    }

    /// <summary>
    /// Coroutine used to update weapon's rotation
    /// </summary>
    IEnumerator UpdateRotation()
    {
        //wait for level to load first, so all of weapon's properties could be set
        yield return new WaitForEndOfFrame();

        // Falls back to this object's transform, and to it again when there is no parent.
        if(_WeaponTransform == null)
        {
            _WeaponTransform = transform;
        }

        GetTarget();

        if(_WeaponTransform != null)
        {
            if(_UseRootInsteadParent)
            {
                _ParentTransform = _WeaponTransform.root;
            }
            else
            {
                _ParentTransform = _WeaponTransform.parent;
            }

            if (_ParentTransform == null)
            {
                _ParentTransform = transform;
            }
        }

        // The loop stops for good once disabled; enabling the component again restarts it.
        while (enabled && _WeaponTransform != null && _ParentTransform != null)
        {
            //if there is no target, thus no need in aiming
            if (_Target == null)
            {
                // With no target only the per-step hook runs, so subclasses keep moving.
                OnUpdateRotation();
                yield return new WaitForEndOfFrame();
            }
            else
            {
                //position of weapon in 3d space (taking care of camera ortography)
                Vector3 weaponVisiblePos = CameraAlignedCollider.GetControlPlayePoint(_WeaponTransform.position, Camera.main.transform.position).point;

                //position of target in 3d space (taking care of camera ortography
                Vector3 targetVisiblePos = CameraAlignedCollider.GetControlPlayePoint(_Target.position, Camera.main.transform.position, _Target.position).point;

                //direction vector to target
                Vector3 viewVector = targetVisiblePos - weaponVisiblePos;

                Quaternion targetRotation = Quaternion.identity;

                // LookRotation of a zero vector is undefined, so coinciding points keep the
                // identity rotation.
                if (viewVector != Vector3.zero)
                {
                    targetRotation = Quaternion.LookRotation(targetVisiblePos - weaponVisiblePos);
                }

                //apply this direction vector to rotation around y axis
                if (_RotateOnlyOnY)
                {
                    // Keeps the current x and z tilt and only turns to face the target's yaw.
                    targetRotation = Quaternion.Euler(_WeaponTransform.eulerAngles.x, targetRotation.eulerAngles.y, _WeaponTransform.eulerAngles.z);
                }

                //smoothly interpolating between current rotation, animating towards given one - towards target
                Quaternion newRotation = Quaternion.RotateTowards(_WeaponTransform.rotation, targetRotation, _RotationSpeed * Time.deltaTime);

                //calculate the angle between the target and the parent of aim controller
                float weaponAngle = Quaternion.Angle(_ParentTransform.rotation, targetRotation);

                // An AngleLimit of 0 or below means no limit; beyond the limit the weapon turns
                // back to its parent's rotation.
                if (_AngleLimit <= 0 || weaponAngle < _AngleLimit)
                {
                    _WeaponTransform.rotation = newRotation;
                }
                
                else
                {
                    // Turns back to the base chosen above: the root or parent, or this object when
                    // there is no parent.
                    _WeaponTransform.rotation = Quaternion.RotateTowards(_WeaponTransform.rotation, _ParentTransform.rotation, _RotationSpeed * Time.deltaTime);
                }

                OnUpdateRotation();

                yield return new WaitForEndOfFrame();
            }

        }
    }

    /// <summary>
    /// Called on every step of the rotation update loop
    /// </summary>
    protected virtual void OnUpdateRotation()
    {
            
    }

    /// <summary>
    /// Proprety for setting name of target to aim
    /// </summary>
    public string TargetName
    {
        get
        {
            return _TargetName;
        }
        set
        {
            _TargetName = value;
            GetTarget();
        }
    }

    /// <summary>
    /// Proprety for setting target to aim
    /// </summary>
    public Transform Target
    {
        get
        {
            return _Target;
        }
        set
        {
            // A null value is ignored, so an assigned target can't be cleared through this
            // property.
            if(value != null)
            {
                _Target = value;
            }
        }
    }
}
