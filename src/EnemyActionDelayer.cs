/*
 * Switches an enemy's Animator and the AutoFire flag of its AnimatedEnemyController on while the
 * camera tagged MainCamera renders it, and off once it has gone unrendered for over half a second.
 * OnWillRenderObject sets the visible flag and zeroes the timer on each such render. Update grows
 * the timer and, past the limit, switches both parts off and disables this component.
 */
using System;
using UnityEngine;

// Disable the enemy actions (AI, Animations, etc.) until it becomes
// visible by the camera
[AddComponentMenu("Scripts/Utilities/Enemy Action Delayer")]
public class EnemyActionDelayer : MonoBehaviour
{
    public bool SearchInChildren;
    
    // Animators
    public bool DelayAnimator;

    // AI
    public bool DelayAnimatedEnemyController;

    // For calculations
    Animator _Animator;
    AnimatedEnemyController _EnemyController;
    bool _AlreadyVisible;
    float _InvisibilityTime;

    /// <summary>
    /// Components are looked up once. With SearchInChildren the first match on this object or any
    /// child is used, and a null result simply skips that part later.
    /// </summary>
    void Start()
    {
        if (SearchInChildren)
        {
            _Animator = GetComponentInChildren<Animator>();
            _EnemyController = GetComponentInChildren<AnimatedEnemyController>();
        }
        else
        {
            _Animator = GetComponent<Animator>();
            _EnemyController = GetComponent<AnimatedEnemyController>();
        }

        _AlreadyVisible = false;
    }

    void Update()
    {
        if (_AlreadyVisible)
        {
            _InvisibilityTime += Time.deltaTime;

            // Each main-camera render resets the timer, so this fires only after about 0.5 s
            // without one, e.g. on the 31st unrendered frame at 60 FPS.
            if (_InvisibilityTime > 0.5f)
            {
                if (DelayAnimator && _Animator != null)
                {
                    _Animator.enabled = false;
                    // Disable the Update() call
                    this.enabled = false;
                }

                if (DelayAnimatedEnemyController && _EnemyController != null)
                {
                    _EnemyController.AutoFire = false;
                    // Disable the Update() call
                    this.enabled = false;
                }
            }
        }
    }

    void OnWillRenderObject()
    {
        if (Camera.current.tag == "MainCamera")
        {
            if (DelayAnimator && _Animator != null)
            {
                _Animator.enabled = true;
                _AlreadyVisible = true;
                _InvisibilityTime = 0.0f;
            }
            if (DelayAnimatedEnemyController && _EnemyController != null)
            {
                _EnemyController.AutoFire = true;
                _AlreadyVisible = true;
                _InvisibilityTime = 0.0f;
            }
        }
    }
}
