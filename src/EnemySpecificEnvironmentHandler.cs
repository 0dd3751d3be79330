using UnityEngine;

public delegate void OnEnvironmentElementFocused();

[AddComponentMenu("Scripts/Enemy Controller/Enemy Specific Environment Handler")]
public class EnemySpecificEnvironmentHandler : MonoBehaviour
{
    private Vector3 _OriginalSlideSpeed;

    //Event triggered when this component checks the element has become focused
    private event OnEnvironmentElementFocused _OnEnvironmentElementFocused;

    public void InitializeEnvironmentHandler(OnEnvironmentElementFocused FocusedEvent)
    {
        _OnEnvironmentElementFocused += FocusedEvent;
    }

    void Update()
    {
        // Once the piece passes z -10, scenery sliding stops and the waiting enemy is activated.
        if (transform.position.z <= -10.0f)
        {
            if (_OnEnvironmentElementFocused != null)
            {
                _OnEnvironmentElementFocused();
            }
            //Disable itself to keep windows blocked, but not the environment object
            this.enabled = false;

            SceneryManager S = FindObjectOfType<SceneryManager>();

            if (S != null)
            {
                _OriginalSlideSpeed = S.SlideSpeed;
                S.SlideSpeed = Vector3.zero;
            }
        }
    }

    void OnDestroy()
    {
        // Restoring is skipped during level loads, and before the piece was focused (Update saved
        // the speed and disabled this then), so it only happens after a stop during play.
        if (!Application.isLoadingLevel && !this.enabled)
        {
            SceneryManager S = FindObjectOfType<SceneryManager>();

            if (S != null)
            {
                S.SlideSpeed = _OriginalSlideSpeed;
            }
        }
    }
}
