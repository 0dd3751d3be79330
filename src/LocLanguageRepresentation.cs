/*
 * Serializable pairing of a language name with its icon sprite.
 */
using UnityEngine;

[System.Serializable]
public class LocLanguageRepresentation
{
    public Sprite Icon;
    public string Name;
}
