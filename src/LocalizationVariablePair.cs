using System;
using UnityEngine;

/// <summary>
/// Szöveghelyettesítő változó helyetteít párok kezelését végző osztály
/// </summary>
[Serializable]
public class LocalizationVariablePair
{
    /// <summary>
    /// The fields are serialized so pairs can be filled in the Inspector; in code they can be set
    /// only through the constructors.
    /// </summary>
    [SerializeField]
    private String _Variable;
    [SerializeField]
    private String _Replacement;
    [SerializeField]
    private bool _LocalizedReplacement;

#region Constuctors
    public LocalizationVariablePair(String Variable, String Replacement, bool IsLocalized)
    {
        _Variable = Variable;
        _Replacement = Replacement;
        _LocalizedReplacement = IsLocalized;
    }

    /// <summary>
    /// Without the flag, Replacement is inserted as literal text rather than looked up as a text
    /// ID.
    /// </summary>
    public LocalizationVariablePair(String Variable, String Replacement)
    {
        _Variable = Variable;
        _Replacement = Replacement;
        _LocalizedReplacement = false;
    }
#endregion

#region Public Accessors

    /// <summary>
    /// Szöveghelyettesítő változó
    /// </summary>
    public String Variable
    {
        get { return _Variable; }
    }

    /// <summary>
    /// Szöveghelyettesítő helyettesítő érték
    /// </summary>
    public String Replacement
    {
        get { return _Replacement; }
    }

    /// <summary>
    /// Igazzal visszatérő érték esetén, a szöveghelyettesítő 
    /// </summary>
    public bool LocalizedReplacement
    {
        get { return _LocalizedReplacement; }
    }
#endregion
}
