/*
 * Base for a component that sits on a prefab under Resources and holds an array of prefabs of type
 * T. Derived classes reach it through the static helpers, which take a resource path. GetPrefab
 * caches each looked-up ID, and GetPrefabListLength caches the array length after the first load.
 * Static fields are separate for each closed generic type, so each T has its own cache. The cache
 * key is only the ID, so calls for the same T with different paths share entries.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class BasePrefabList<T> : MonoBehaviour where T : MonoBehaviour {
    public T[] PrefabList;

    /// <summary>
    /// Out-of-range IDs are cached as null, so a repeated bad lookup does not reload the resource.
    /// </summary>
    protected static Dictionary<int, T> _QuickRefs = new Dictionary<int, T>();
    /// <summary>
    /// A value of -1 means the length has not been loaded yet.
    /// </summary>
    protected static int _PrefabListLength = -1;


    // ------------
    // PRIVATE METHODS
    // ------------
    T GetPrefabByID(int PrefabID) {
        // An ID below 0, or at or above Length, yields null instead of an index exception.
        if(PrefabList.Length > PrefabID && PrefabID >= 0) {
            return PrefabList[PrefabID];
        } 

        return null;
    }


    // ------------
    // STATIC METHODS
    // ------------
    static BasePrefabList<T> LoadBasePrefabList(string PrefabListPath) {
        BasePrefabList<T> prefabList = null;

        GameObject listGO = Resources.Load(PrefabListPath) as GameObject;
        if(listGO != null) {
            prefabList = listGO.GetComponent<BasePrefabList<T>>();
        }

        if(prefabList == null) {
            // Because of this throw, the null checks on the loaded list in the callers never see
            // null.
            throw new System.Exception("Unable to load prefab list resource from the path: " + PrefabListPath);
        }

        return prefabList;
    }

    protected static T GetPrefab(int PrefabID, string PrefabListPath) {
        if(_QuickRefs.ContainsKey(PrefabID)) {
            return _QuickRefs[PrefabID];
        }

        T toReturn = null;

        BasePrefabList<T> list = LoadBasePrefabList(PrefabListPath);
        if(list != null) {
            toReturn = list.GetPrefabByID(PrefabID);
        }

        // The Add cannot collide because the ContainsKey check above returned early for known IDs.
        _QuickRefs.Add(PrefabID, toReturn);        
        // Runs after each first lookup of an ID to free loaded assets that are no longer
        // referenced.
        Resources.UnloadUnusedAssets();

        return toReturn;
    }

    protected static int GetPrefabListLength(string PrefabListPath) {
        if(_PrefabListLength > -1) {
            return _PrefabListLength;
        }

        BasePrefabList<T> list = LoadBasePrefabList(PrefabListPath);
        if(list != null) {
            _PrefabListLength = list.PrefabList.Length;
            return _PrefabListLength;
        }

        return -1;
    }

    /// <summary>
    /// Not cached, so each call loads the resource again.
    /// </summary>
    protected static T[] GetPrefabList(string PrefabListPath) {
        BasePrefabList<T> list = LoadBasePrefabList(PrefabListPath);
        if(list != null) {
            return list.PrefabList;
        }

        return new T[0];
    }
}
