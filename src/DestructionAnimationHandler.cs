/*
 * When the watched Destructable reaches zero HP, cross-fades an Animator to a named state over
 * BlendTime, after subscribing once in Start.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Damage System/Destruction Animation Handler")]
public class DestructionAnimationHandler : MonoBehaviour
{
    public Destructable WatchedDestructable;
    public Animator AnimatorController;
    public string AnimationToPlay;
    public float BlendTime;

    // Use this for initialization
    void Start()
    {
        if (WatchedDestructable != null)
        {
            WatchedDestructable.OnDestruction += OnObjectKilled;
        }
    }

    void OnObjectKilled(Destructable source)
    {
        // The this != null check rejects a destroyed handler that is still subscribed; the source
        // check ignores events from any other Destructable.
        if (this != null && source == WatchedDestructable && AnimatorController != null)
        {
            AnimatorController.CrossFade(AnimationToPlay, BlendTime);
        }
    }
}
