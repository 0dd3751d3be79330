using UnityEngine;

/// <summary>
/// Body of weapon functionality
/// </summary>
public abstract class WeaponFunctionaity : MonoBehaviour
{
	/// <summary>
	/// Reference of weapon
	/// </summary>
	public Weapon WeaponRef;

	/// <summary>
	/// Abstract method for initializing weapon functionality
	/// </summary>
    public abstract void InitializeWeaponFunctionality(WeaponFunctionaity WeaponFunctionalityCopy, float Charge);

	/// <summary>
	/// Method for removing all listeners from events
	/// </summary>
	public abstract void UnsubscribeFromEvents();

    /// <summary>
    /// Destroys weapon functionality and underlying game object
    /// </summary>
    public void DestroyWeaponFunctionality()
    {
        // Listeners are removed before Destroy so none stay registered on a dead object.
        UnsubscribeFromEvents();
        Destroy(gameObject);
    }

    /// <summary>
    /// Destroys component on game object,  but do not destroying game object
    /// </summary>
    public void RemoveFunctionalityComponent()
    {
        UnsubscribeFromEvents();
        Destroy(this);
    }
}
