using System;
using System.Collections.Generic;
using UnityEngine;

public delegate void LocalizationLanguageChangedEventHandler();

/// <summary>
/// Localizásjós kezelést úrlátó segédosztály
/// </summary>
public static class Localization
{
    private static String _CurrentLanguage;
    private static int _CurrentLanguageID;
    private static Dictionary<int, String> _Localizations = new Dictionary<int, String>();
    private static List<String> _ValidLocalizations = new List<String>();
    private static event LocalizationLanguageChangedEventHandler _OnLocalizationChanged;
    
#region Public Methods

    /// <summary>
    /// Inicializálja a localizációs objektumot, és betölti az eltárolt nyelvet
    /// </summary>
    public static void InitializeLocalization()
    {
        // A non-empty dictionary is the only "already initialized" marker, so a locale with zero
        // entries lets initialization run again on every call.
        if (_Localizations.Count != 0)
        {
            //Már inicializálva van
            return;
        }

        // The valid list must be filled before LoadLocalization, which falls back to its first
        // entry when the stored language is missing or not in the list.
        _ValidLocalizations = GetValidLocalizations();
        if (PlayerPrefs.HasKey("language"))
        {
            // The stored value is used without lowercasing; LoadLocalization replaces it with the
            // first valid language if it does not match a lowercased resource name.
            _CurrentLanguage = PlayerPrefs.GetString("language");
        }

        LoadLocalization();
    }

    /// <summary>
    /// Beállítja az aktív lokalizációt
    /// </summary>
    /// <param name="Language"></param>
    public static void SetCurrentLanguage(String Language)
    {
        // Names are compared lowercased, so "Orosz" and "orosz" select the same locale; an unknown
        // name is ignored and raises no change event.
        if (_ValidLocalizations.Contains(Language.ToLower()))
        {
            _CurrentLanguage = Language.ToLower();
            PlayerPrefs.SetString("language", _CurrentLanguage);
            // The choice is written both to PlayerPrefs and to CustomPlayerPrefs, and the two
            // stores have to stay in step.
            CustomPlayerPrefs.SetEntry("language", _CurrentLanguage);
            PlayerPrefs.Save();
            //If it's not inited, we should load the localization now, otherwise it will be handlled by inititialize
            LoadLocalization();
        }
    }
    /// <summary>
    /// Betölti az aktív nyelv szóanyagát
    /// </summary>
    private static void LoadLocalization()
    {
        //Javítom, hogy véletlen se legyen null
        if (!_ValidLocalizations.Contains(_CurrentLanguage))
        {
            // The first entry is whatever order Resources.LoadAll returned, and an empty list
            // throws here.
            _CurrentLanguage = _ValidLocalizations[0];
        }

        //Betöltöm a mentett nyelvet
        Locale LoadedLocale = (Resources.Load("Localization/" + _CurrentLanguage) as GameObject).GetComponent<Locale>();
        if (LoadedLocale != null)
        {
            // Entries are keyed by their position in the Locale list, so reordering that list
            // shifts every text ID in the game.
            _CurrentLanguageID = LoadedLocale.DatabaseID;
            _Localizations.Clear();
            for (int i = 0; i < LoadedLocale.Localization.Count; i++)
            {
                _Localizations.Add(i, LoadedLocale.Localization[i]);
            }
            LoadedLocale = null;
            Resources.UnloadAsset(LoadedLocale);
        }

        // Subscribers are told even when the locale asset could not be read, so they must handle
        // the old texts still being in place.
        if (_OnLocalizationChanged != null)
        {
            _OnLocalizationChanged();
        }
    }

    /// <summary>
    /// Visszatér az aktív nyelvhez társított szöveggel a paraméterben adott indexszel rendelkező dialógusban.
    /// </summary>
    /// <param name="Index">A kívánt szöveg indexe.</param>
    public static String GetLocalization(int Index)
    {
        if (_Localizations.ContainsKey(Index))
        {
            // Locale texts store line breaks as the two characters backslash and n; they are
            // turned into real newlines on every read.
            return _Localizations[Index].Replace("\\n", "\n");
        }

        // A missing ID yields an empty string, never an exception; the overload below relies on
        // this to skip substitution.
        return String.Empty;
    }
    /// <summary>
    /// Visszatér az aktív nyelvhez társított szöveggel a paraméterben adott indexszel rendelkező dialógusban. A paraméterben megadott párok alapján kicseréli a szöveg paraméterhelyettesítőit.
    /// </summary>
    /// <param name="Index">A kívánt szöveg indexe.</param>
    /// <param name="Variables">Helyettesítő párok típusos tömbje</param>
    public static String GetLocalization(int Index, params LocalizationVariablePair[] Variables)
    {
        String Local = GetLocalization(Index);
        if (Local == String.Empty)
        {
            return Local;
        }

        foreach (LocalizationVariablePair Variable in Variables)
        {
            // Placeholders are written as <Name>; a pair whose name is not in the text is silently
            // ignored.
            if (Local.Contains("<" + Variable.Variable + ">"))
            {
                if (Variable.LocalizedReplacement)
                {
                    int VarIndex;
                    // For a localized replacement, Replacement holds a text ID as digits, for
                    // example "64" inserts the text at index 64.
                    if (Int32.TryParse(Variable.Replacement, out VarIndex))
                    {
                        // The inserted text is not itself searched for placeholders by an earlier
                        // pair, but later pairs in the array can still replace inside it.
                        Local = Local.Replace("<" + Variable.Variable + ">", GetLocalization(VarIndex));
                    }
                    else
                    {
                        Local = Local.Replace("<" + Variable.Variable + ">", "[ERROR: Invalid localization ID: " + Variable.Replacement + "]");
                    }
                }
                else
                {
                    Local = Local.Replace("<" + Variable.Variable + ">", Variable.Replacement);
                }
            }
        }

        return Local;
    }

    /// <summary>
    /// Visszaadja a projektbe betöltött nyelvek listáját
    /// </summary>
    /// <returns>Stringekből álló lista.</returns>
    public static List<String> GetValidLocalizations()
    {
        // The cached list is returned as the same instance, so callers that modify it change the
        // valid language set.
        if (_ValidLocalizations != null && _ValidLocalizations.Count > 0)
        {
            return _ValidLocalizations;
        }

        List<String> Local = new List<String>();

        UnityEngine.Object[] LocalizationObjects = Resources.LoadAll("Localization");

        foreach (UnityEngine.Object Local_Object in LocalizationObjects)
        {
            Locale LocValue = (Local_Object as GameObject).GetComponent<Locale>();
            // The language key is the prefab's name lowercased, which is also the path segment
            // used by LoadLocalization.
            Local.Add(LocValue.name.ToLower());
        }
        return Local;
    }

    /// <summary>
    /// Adminisztrálja a localizációt module-jait, hogy történt változás.
    /// </summary>
    /// <param name="LocalizationChangeCallback">A függvény, amit callback-ként regisztrálunk.</param>
    public static void Subscribe(LocalizationLanguageChangedEventHandler LocalizationChangeCallback)
    {
        _OnLocalizationChanged += LocalizationChangeCallback;
    }
    /// <summary>
    /// Leiratkozik a localizációs változás eseményről.
    /// </summary>
    /// <param name="LocalizationChangeCallback">A függvény, amit regisztráltnak tekintetünk.</param>
    public static void Unsubscribe(LocalizationLanguageChangedEventHandler LocalizationChangeCallback)
    {
        _OnLocalizationChanged -= LocalizationChangeCallback;
    }

#endregion

#region Public Properties

    /// <summary>
    /// Visszaadja az aktuális nyelvet.
    /// </summary>
    public static String CurrentLanguage
    {
        get
        {
            return _CurrentLanguage;
        }
    }

    /// <summary>
    /// Visszaadja az aktuális nyelv azonosítóját
    /// </summary>
    public static int CurrentLanguageID
    {
        get
        {
            return _CurrentLanguageID;
        }
    }

#endregion


}
