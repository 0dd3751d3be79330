/*
 * OnWillRenderObject stops even Update to be executed thus the delayer cannot be disabled
 * Instead the delayer removes itself from the gameObject.
 * 
 * In prove to improve efficiency, when the gameObjet will become visible next time
 * the animtor will be enabled. However the delayer will be disabled and removed from memory
 * */

using UnityEngine;

[AddComponentMenu("Scripts/Utilities/Enemy Animation Delayer")]
[RequireComponent(typeof(Animator))]
public class EnemyAnimationDelayer : MonoBehaviour
{
    // For calculations
    Animator _Animator;

    void Start()
    {   
        _Animator = GetComponent<Animator>();
    }

    /// <summary>
    /// Enables the Animator on the first main-camera render, then removes this component so the
    /// check never runs again.
    /// </summary>
    void OnWillRenderObject()
    {
        if (Camera.current.tag == "MainCamera" && _Animator != null)
        {
            _Animator.enabled = true;

            // Destroy(this) removes only the component, not the GameObject; the Animator is left
            // enabled from then on.
            Destroy(this);
        }
    }
}
