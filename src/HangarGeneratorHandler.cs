/*
 * Drives the hangar's generator view: keeps fill bars in step with GeneratorHandler, turns taps
 * into camera focus changes or harvests, and plays the harvest feedback. OnEnable rebuilds
 * generator state and starts a quarter-second bar refresh loop, and Update watches for taps. A tap
 * on a container while the camera sits at the generator target harvests that resource. The harvest
 * spawns flying packets that later become pickup notifications and animates the matching bar, with
 * the _AnimatedBars counter pausing the periodic refresh until the animation ends.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/Resources/Hangar Generator Handler")]
public class HangarGeneratorHandler : MonoBehaviour
{
    public ResourcePickupNotificationGUI PickupNotificationPrefab;
    public AudioClip PickupSound;
    public GameObject CollectResourceEffect;

    public ResourceRepresentationOracle ResourceRepresentations;

    public ResourceRepresentation[] ResourceContainers;
    public ResourceRepresentation[] ResourceBars;

    /// <summary>
    /// Count of running bar animations; SetupBars skips its refresh while this is above zero so it
    /// does not overwrite them.
    /// </summary>
    private int _AnimatedBars = 0;
    /// <summary>
    /// Collider hit when the current touch began; a tap counts only if the touch ends on the same
    /// object.
    /// </summary>
    private GameObject _TouchObject;

    // Use this for initialization
    void OnEnable()
    {
        GeneratorHandler.InitializeGenerators();

        // A bar animation stopped by deactivation never counted itself down.
        _AnimatedBars = 0;
        // The loop ends by itself once the component is disabled.
        StartCoroutine("SetupBars");
    }

    void Update()
    {
        CheckInput();
    }

    void CheckInput()
    {

        // Only the first touch is read.
        if (Input.touchCount > 0)
        {
            // TouchBegan
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {

                // raycast to the touch position
                var ray = Camera.main.ViewportPointToRay(Camera.main.ScreenToViewportPoint(touch.position));

                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))
                {
                    _TouchObject = hit.collider.gameObject;
                }
            }

            if (touch.phase == TouchPhase.Ended)
            {
                // raycast to the touch position
                var ray = Camera.main.ViewportPointToRay(Camera.main.ScreenToViewportPoint(touch.position));

                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))
                {
                    if (_TouchObject == hit.collider.gameObject)
                    {
                        GetFocusedContainer(hit);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Handles a confirmed tap. A container tap harvests when the camera is focused, and otherwise
    /// moves the camera into focus. Tapping a child of a HangarShipInspector while the camera is
    /// unlocked also toggles focus.
    /// </summary>
    void GetFocusedContainer(RaycastHit target)
    {
        foreach (ResourceRepresentation Representation in ResourceContainers)
        {
            if (Representation.Representation == target.transform.gameObject)
            {
                GeneratorCameraHandler camHandler = FindObjectOfType(typeof(GeneratorCameraHandler)) as GeneratorCameraHandler;
                // The camera counts as focused when it is within one unit of the generator target.
                if (camHandler != null && Vector3.Distance(Camera.main.transform.position,
                    camHandler.CameraTarget.position) < 1)
                {
                    // Amounts of 1 or less, including -1 for a type with no generator data, are
                    // not harvested.
                    if (GeneratorHandler.GetCurrentAmount(Representation.ResourceType) > 1)
                    {
                        // The amount for the visuals is read before HarvestResource restarts the
                        // generator clock, which drops it to about zero.
                        StartCoroutine(VisualizeResources(Representation.ResourceType,
                            GeneratorHandler.GetCurrentAmount(Representation.ResourceType), target.point));
                        GeneratorHandler.HarvestResource(Representation.ResourceType);
                        ResourceStorageGUI resStorage = FindObjectOfType(typeof(ResourceStorageGUI)) as ResourceStorageGUI;
                        if (resStorage != null)
                        {
                            resStorage.BroadcastMessage("OnResourceHarvested", SendMessageOptions.DontRequireReceiver);
                        }
                        GameObject harvestEffect = Instantiate(CollectResourceEffect, target.point, Quaternion.identity) as GameObject;
                        Destroy(harvestEffect, 2);
                        foreach (ResourceRepresentation repr in ResourceBars)
                        {
                            if (repr.ResourceType == Representation.ResourceType)
                            {
                                // Animates the bar down to its post-harvest fill, and the running
                                // animation holds off the periodic refresh.
                                StartCoroutine(A_SetupBarByType(repr));
                                break;
                            }
                        }
                    }
                }
                else
                {
                    GetComponent<GeneratorCameraHandler>().ChangeCameraPosition();
                }
                break;
            }
        }

        if (target.transform.parent != null && target.transform.parent.GetComponent<HangarShipInspector>() != null
            && !HangarShipInspector.IsCameraLocked)
        {
            GetComponent<GeneratorCameraHandler>().ChangeCameraPosition();
        }
    }

    /// <summary>
    /// Sets the bar's y scale to the current amount over capacity, so 400 of 1000 gives 0.4.
    /// </summary>
    void SetupBarByType(ResourceRepresentation Representation)
    {
        double amount = GeneratorHandler.GetCurrentAmount(Representation.ResourceType);
        int maxCapacity = GeneratorHandler.GetMaxCapacity(Representation.ResourceType);
        float scaleAmount = float.Parse((amount / maxCapacity).ToString());
        // A zero capacity gives NaN or infinity, which is shown as an empty bar.
        if (float.IsNaN(scaleAmount) || float.IsInfinity(scaleAmount))
        {
            scaleAmount = 0;
        }
        Transform trans = Representation.Representation.transform;
        // Clamp01 keeps the fraction between 0 and 1, so negative fractions show empty.
        trans.localScale = new Vector3(trans.localScale.x, Mathf.Clamp01(scaleAmount), trans.localScale.z);
    }

    IEnumerator SetupBars()
    {
        while (enabled)
        {
            if (_AnimatedBars <= 0)
            {
                foreach (ResourceRepresentation representation in ResourceBars)
                {
                    SetupBarByType(representation);
                }
            }
            yield return new WaitForSeconds(0.25f);
        }
    }

    /// <summary>
    /// Reaches the same fraction as SetupBarByType, but over three seconds after firing the bar's
    /// "flash" trigger. It is counted in _AnimatedBars while it runs.
    /// </summary>
    IEnumerator A_SetupBarByType(ResourceRepresentation Representation)
    {
        _AnimatedBars += 1;
        double amount = GeneratorHandler.GetCurrentAmount(Representation.ResourceType);
        int maxCapacity = GeneratorHandler.GetMaxCapacity(Representation.ResourceType);
        float scaleAmount = float.Parse((amount / maxCapacity).ToString());
        if (float.IsNaN(scaleAmount) || float.IsInfinity(scaleAmount))
        {
            scaleAmount = 0;
        }
        Transform trans = Representation.Representation.transform;
        float time = 0.0f;
        float animTime = 3.0f;
        Animator flashAnim = trans.GetComponentInChildren<Animator>();
        if (flashAnim != null)
        {
            flashAnim.SetTrigger("flash");
        }
        Vector3 originalScale = trans.localScale;
        Vector3 targetScale = new Vector3(trans.localScale.x, Mathf.Clamp01(scaleAmount), trans.localScale.z);
        while (time < animTime)
        {
            // The lerp fraction stays below 1, so the exact final scale comes from the next
            // SetupBars pass after the counter drops.
            trans.localScale = Vector3.Lerp(originalScale, targetScale, time / animTime);
            time += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        _AnimatedBars -= 1;
    }

    /// <summary>
    /// Finds the prefab for the type in ResourceRepresentations; if none exists, nothing is shown.
    /// </summary>
    IEnumerator VisualizeResources(ResourceTypes ResourceType, double Amount, Vector3 Position)
    {
        GameObject resourceObj = null;
        foreach (ResourceRepresentation repr in ResourceRepresentations.representations)
        {
            if (repr.ResourceType == ResourceType)
            {
                resourceObj = repr.Representation;
                break;
            }
        }
        if (resourceObj == null)
        {
            yield break;
        }
        // One packet per full 100, with at least one. For example, 350 gives 3 packets, each
        // labelled 116 after integer truncation.
        int packetCount = Mathf.Max(1, (int)(Amount / 100));
        for (int i = 0; i < packetCount; i++)
        {
            GameObject cur_created_res = Instantiate(resourceObj, Position, Quaternion.identity) as GameObject;
            StartCoroutine(HandleResourceCollection(cur_created_res, ResourceType, (int)(Amount / packetCount)));
            Vector3 targetPos = Camera.main.transform.position + Vector3.up * 3 + UnityEngine.Random.insideUnitSphere * 3;
            // Impulse toward a random point about three units above the camera, scaled by the
            // distance to travel.
            cur_created_res.rigidbody.AddForce((targetPos - cur_created_res.transform.position) * 1.25f, ForceMode.Impulse);
        }
    }

    IEnumerator HandleResourceCollection(GameObject resource, ResourceTypes resType, int amount)
    {
        // Each packet flies for 1 to 1.5 seconds before it is collected.
        yield return new WaitForSeconds(1 + UnityEngine.Random.Range(0, 0.5f));

        Destroy(resource);

        GameObject soundObj = new GameObject("resourceSound");
        // The sound plays on a temporary object that is removed after three seconds.
        AudioManager.PlaySoundOnTarget(null, soundObj, PickupSound);
        Destroy(soundObj, 3f);

        GameObject parent = new GameObject("pickupParent");
        // Placed three world units along z from the camera, offset on x and y by two separate
        // random samples.
        parent.transform.position = Camera.main.transform.position + Vector3.forward * 3 + new Vector3(UnityEngine.Random.insideUnitCircle.x, UnityEngine.Random.insideUnitCircle.y);

        ResourcePickupNotificationGUI notificationGui = Instantiate(PickupNotificationPrefab) as ResourcePickupNotificationGUI;
        notificationGui.transform.SetParent(parent.transform, false);
        notificationGui.InitializeResourcePickupGUI(resType, amount);

        // Shrinks the notification to 0.033 of its size.
        parent.transform.localScale = Vector3.one * 0.033f;
    }

}
