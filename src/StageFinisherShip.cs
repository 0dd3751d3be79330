using UnityEngine;

[AddComponentMenu("Scripts/Utilities/Stage Finisher Ship")]

public class StageFinisherShip : MonoBehaviour
{
    /// <summary>
    /// The watched destructable is the object we're waiting to be destroyed before we leave the mission.
    /// </summary>
    public Destructable WatchedDestructable;

    /// <summary>
    /// LeaveType defines what to do once the watched destructable goes away.
    /// </summary>
    public StageFinisherLeaveType LeaveType;
    
    void Start()
    {
        if (this.WatchedDestructable != null)
        {
            // The subscription is made only once, at Start. Assigning WatchedDestructable later
            // has no effect.
            this.WatchedDestructable.OnDestruction += this.OnTargetDestroyed;
        }
    }

    private void OnTargetDestroyed(Destructable source)
    {
        // when the watched destructable is destroyed, we don't care unless we're still in the game.
        if (!Application.isLoadingLevel)
        {
            // The check skips the leave logic when the destruction is caused by a scene being
            // unloaded.
            this.HandleLeave();
        }
    }

    private void HandleLeave()
    {
        switch (this.LeaveType)
        {
            case StageFinisherLeaveType.Normal:
                LoadingUtils.LoadLevel("Hangar");
                break;

            case StageFinisherLeaveType.Escape:
                // This does nothing if no PlayerDeathHandler exists in the scene.
                var deathHandler = GameObject.FindObjectOfType<PlayerDeathHandler>();

                if (deathHandler != null)
                {
                    deathHandler.EscapeWithDroids();
                }

                break;

            case StageFinisherLeaveType.DestroyPlayer:
                var handler = GameObject.FindObjectOfType<PlayerDeathHandler>();

                if (handler != null)
                {
                    var playerDestructable = handler.GetComponent<Destructable>();

                    if (playerDestructable != null)
                    {
                        // Dealing MaxHP in damage kills the player through the normal damage path,
                        // so death handling still runs.
                        playerDestructable.Damage(playerDestructable.MaxHP);
                    }
                }
                break;
        }
    }
}
