/*
 * Shows the localized string for a stored number on the sibling Text. It refills the text and
 * switches to the current language's custom font whenever Localization reports a change. Start
 * does a first refresh and subscribes, and OnDestroy unsubscribes. The setters replace the number
 * or variables and refresh at once.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

[AddComponentMenu("Scripts/GUI/Localization/Localized Label GUI")]
public class LocalizedLabelGUI : MonoBehaviour
{
    Text _Text;
    [SerializeField]

    LocalizationVariablePair[] _Variables;
    [SerializeField]
    int _LocalizationNumber = -1;


    // Use this for initialization
    void Start()
    {
        _Text = GetComponent<Text>();
        OnLocalizationChange();
        Localization.Subscribe(OnLocalizationChange);
    }

    void OnDestroy()
    {
        Localization.Unsubscribe(OnLocalizationChange);
    }

    public void SetLocalization(int LocalizationNumber)
    {
        _LocalizationNumber = LocalizationNumber;
        // Clearing the variables makes the refresh use the GetLocalization overload that takes no
        // variables.
        _Variables = new LocalizationVariablePair[0];
        OnLocalizationChange();
    }
    public void SetLocalization(int LocalizationNumber, params LocalizationVariablePair[] Variables)
    {
        _LocalizationNumber = LocalizationNumber;
        _Variables = Variables;
        OnLocalizationChange();
    }

    public void SetVariables(params LocalizationVariablePair[] Variables)
    {
        _Variables = new LocalizationVariablePair[0];
        _Variables = Variables;
        OnLocalizationChange();
    }


    public void OnLocalizationChange()
    {
        // The Text is looked up here too, because the setters may run before Start, for example
        // when another component's Start sets variables.
        if (_Text == null)
        {
            _Text = GetComponent<Text>();
        }

        if (_Text != null)
        {
            Font customFont = LocalizationUtils.GetCustomFontForLanguage();
            if (customFont != null && _Text.font != customFont)
            {
                _Text.font = customFont;
            }
        }

        if (_LocalizationNumber < 0) { return; }

        if (_Text != null)
        {
            if (_Variables.Length > 0)
            {
                _Text.text = Localization.GetLocalization(_LocalizationNumber, _Variables);
            }
            else
            {
                _Text.text = Localization.GetLocalization(_LocalizationNumber);
            }
        }
    }

    public int LocalizationNumber
    {
        get { return _LocalizationNumber; }
    }
    public Text TextComponent
    {
        get
        {
            if (_Text == null)
            {
                _Text = GetComponent<Text>();
            }

            return _Text;
        }
    }

}
