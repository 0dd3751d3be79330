/*
 * Shows a message with OK and Cancel buttons and runs the caller's callbacks. One overload sets
 * the text directly; the others pass a localization ID, and optional variables, to a
 * LocalizedLabelGUI on the message text, and leave the text unchanged when that component is
 * missing. Each button invokes its callbacks and then destroys the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public delegate void OnPopupOkClickedEventHandler();
public delegate void OnPopupCancelClickedEventHandler();

[AddComponentMenu("Scripts/GUI/Popup/Popup GUI")]
public class PopupGUI : MonoBehaviour 
{
    public Text MessageText;
    public Button OkButton;
    public Button CancelButton;

    /// <summary>
    /// Callbacks are added with +=, so each Initialize call adds to the earlier ones, and a null
    /// callback adds nothing.
    /// </summary>
    private event OnPopupOkClickedEventHandler _OnOkButonClicked;
    private event OnPopupCancelClickedEventHandler _OnCancelButtonClicked;


    [System.Obsolete("Try to use the initialization with the localization ID input whenever possible")]
    public void InitializePopup(string Message, OnPopupOkClickedEventHandler OkClickedCallback = null, OnPopupCancelClickedEventHandler CancelClickedCallback = null)
    {
        MessageText.text = Message;
        _OnOkButonClicked += OkClickedCallback;
        _OnCancelButtonClicked += CancelClickedCallback;
    }

    public void InitializePopup(int Message, OnPopupOkClickedEventHandler OkClickedCallback = null, OnPopupCancelClickedEventHandler CancelClickedCallback = null)
    {
        LocalizedLabelGUI messagelabel = MessageText.GetComponent<LocalizedLabelGUI>();
        if (messagelabel != null)
        {
            messagelabel.SetLocalization(Message);
        }

        _OnOkButonClicked += OkClickedCallback;
        _OnCancelButtonClicked += CancelClickedCallback;
    }

    public void InitializePopup(int Message, LocalizationVariablePair[] Variables, OnPopupOkClickedEventHandler OkClickedCallback, OnPopupCancelClickedEventHandler CancelClickedCallback)
    {
        LocalizedLabelGUI messagelabel = MessageText.GetComponent<LocalizedLabelGUI>();
        if (messagelabel != null)
        {
            messagelabel.SetLocalization(Message, Variables);
        }

        _OnOkButonClicked += OkClickedCallback;
        _OnCancelButtonClicked += CancelClickedCallback;
    }


    public void OnOkButtonClicked()
    {
        if (_OnOkButonClicked != null)
        {
            _OnOkButonClicked();
        }

        // The popup is removed whether or not any callback was set.
        Destroy(gameObject);
    }

    public void OnCancelButtonClicked()
    {
        if (_OnCancelButtonClicked != null)
        {
            _OnCancelButtonClicked();
        }

        Destroy(gameObject);
    }
}
