/*
 * Maps a language name to its icon from an inspector-filled list, comparing names
 * case-insensitively by upper-casing both sides. The first match wins; with no match, FallbackIcon
 * is returned.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class LocLanguageOracle : MonoBehaviour
{
    public List<NameIconPair> LanguageRepresentationList;

    public Sprite FallbackIcon;

    public Sprite GetLanguageIcon(string Language)
    {
        foreach (NameIconPair representation in LanguageRepresentationList)
        {
            if (representation.Name.ToUpper() == Language.ToUpper())
            {
                return representation.Icon;
            }
        }
        return FallbackIcon;
    }
}
