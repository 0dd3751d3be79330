/*
 * Toggles the main camera between its current view and CameraTarget with a timed slide, locking
 * the hangar ship inspector's rotation while focused. ChangeCameraPosition picks the direction
 * from the saved original pose: with no pose saved it slides in, otherwise it slides back.
 * MoveCamera saves the pose and shows BackCanvas when the slide ends. ResetCamera hides BackCanvas
 * first, slides back and then clears the saved pose.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/Resources/Generator Camera Handler")]
public class GeneratorCameraHandler : MonoBehaviour
{
    public GameObject BackCanvas;
    public Transform CameraTarget;
    public float TotalSlideTime = 1.0f;

    /// <summary>
    /// Stays true for the whole slide so ChangeCameraPosition ignores calls that would start a
    /// second, competing coroutine.
    /// </summary>
    private bool _IsMoving;
    private Vector3 _OriginalCameraPosition;
    private Quaternion _OriginalCameraRotation;

    public bool IsGeneratorFocused
    {
        get
        {
            // A zero vector marks the state with no saved pose, which ResetCamera restores.
            return _OriginalCameraPosition != Vector3.zero;
        }
    }

    public void ChangeCameraPosition()
    {
        if (!_IsMoving)
        {
            if (_OriginalCameraPosition == Vector3.zero)
                StartCoroutine(MoveCamera());
            else
                StartCoroutine(ResetCamera());
        }
    }

    IEnumerator MoveCamera()
    {
        _IsMoving = true;
        HangarShipInspector.ToggleRotationLock(true);
        _OriginalCameraPosition = Camera.main.transform.position;
        _OriginalCameraRotation = Camera.main.transform.rotation;

        float time = 0.0f;

        while (time < TotalSlideTime)
        {
            // The interpolation fraction is elapsed time over total time, so with TotalSlideTime 1
            // and 0.5 seconds gone the camera is halfway.
            Camera.main.transform.position = Vector3.Lerp(_OriginalCameraPosition, CameraTarget.position, Mathf.Clamp01(time / TotalSlideTime));
            Camera.main.transform.rotation = Quaternion.Lerp(_OriginalCameraRotation, CameraTarget.rotation, Mathf.Clamp01(time / TotalSlideTime));
            time += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        // Snaps to the exact target, because the loop exits before the fraction reaches 1.
        Camera.main.transform.position = CameraTarget.position;
        Camera.main.transform.rotation = CameraTarget.rotation;
        BackCanvas.SetActive(true);
        _IsMoving = false;
    }

    IEnumerator ResetCamera()
    {
        _IsMoving = true;
        BackCanvas.SetActive(false);
        float time = 0.0f;

        while (time < TotalSlideTime)
        {
            Camera.main.transform.position = Vector3.Lerp(CameraTarget.position, _OriginalCameraPosition, Mathf.Clamp01(time / TotalSlideTime));
            Camera.main.transform.rotation = Quaternion.Lerp(CameraTarget.rotation, _OriginalCameraRotation, Mathf.Clamp01(time / TotalSlideTime));
            time += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        // Clearing the saved pose makes the next ChangeCameraPosition slide in again.
        _OriginalCameraPosition = Vector3.zero;
        _OriginalCameraRotation = Quaternion.identity;
        HangarShipInspector.ToggleRotationLock(false);
        _IsMoving = false;
    }
}
