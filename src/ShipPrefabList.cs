using UnityEngine;

/// <summary>
/// The list of every ship prefab, loaded from Resources like the other prefab lists; a scene that shows
/// ships also holds one, found by its PrefabList.
/// </summary>
[AddComponentMenu("Scripts/Ships/Ship Prefab List")]
public class ShipPrefabList : BasePrefabList<Ship>
{
    /// <summary>
    /// Get ship prefab with a given unique ID
    /// </summary>
    /// <param name="ShipID">Unique ID, the index in the list</param>
    /// <returns>The ship prefab, or null for -1 or an unknown ID</returns>
    public static Ship GetShipPrefab(int ShipID)
    {
        return GetPrefab(ShipID, GetResourcePath());
    }

    static string GetResourcePath()
    {
        return "Ships/shipPrefabList";
    }
}
