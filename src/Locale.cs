/*
 * Holds one locale's name, database ID and list of localized strings, which is serialized but
 * hidden from the inspector. AddLocalization appends to the list, and Localization returns that
 * same list, not a copy.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Scripts/Localization/Locale")]
public class Locale : MonoBehaviour
{
    public string Name;
    public int DatabaseID;

    [HideInInspector]
    [SerializeField]
    private List<string> _Localization = new List<string>();

    #region Methods
    public void AddLocalization(string Text)
    {
        _Localization.Add(Text);
    }
    #endregion

    #region Properties
    public List<string> Localization
    {
        get { return _Localization; }
    }
    #endregion
}
