/*
 * Looks up a prefab by ID through BasePrefabList and pairs it with all of its components of a
 * second type X.
 */
using UnityEngine;

public abstract class ExtentedPrefabList<T> : BasePrefabList<T> where T : MonoBehaviour
{
    /// <summary>
    /// Returns null if no prefab is found. Otherwise it returns a two-element array with the prefab
    /// at index 0 and its X components as an X[] at index 1, which callers must cast back.
    /// </summary>
    protected static object[] GetPrefabWithExtensions<X>(int prefabID, string prefabListPath) where X : MonoBehaviour
    {
        T prefab = BasePrefabList<T>.GetPrefab(prefabID, prefabListPath);

        if (prefab != null)
        {
            return GetScriptWithExtensions<X>(prefab);
        }

        return null;
    }

    static object[] GetScriptWithExtensions<X>(T obj) where X : MonoBehaviour
    {
        object[] returnVal = new object[2];
        returnVal[0] = obj;
        returnVal[1] = obj.GetComponents<X>();

        return returnVal;
    }
}
