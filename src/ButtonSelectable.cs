/*
 * Makes a Button act as a selectable or toggle button that swaps between two sprites and reports
 * clicks through OnSelectionChangedEvent. Awake hooks the click to ToggleButton or
 * SelectionChanged according to IsButtonToggle. It then applies IsSelected as the starting state
 * through the Selected setter, which swaps the sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public delegate void SelectionChangedEventHandler(ButtonSelectable ButtonRef);

[RequireComponent(typeof(Button))]
public class ButtonSelectable : MonoBehaviour
{
    #region Variables
    public Button ButtonRef;
    public Sprite UnselectedImage;
    public Sprite SelectedImage;
    /// <summary>
    /// Read only once, in Awake, as the starting value for Selected.
    /// </summary>
    public bool IsSelected;
    public bool IsButtonToggle = false;
    #endregion
    bool _Selected = false;

    public event SelectionChangedEventHandler OnSelectionChangedEvent;

    public bool Selected
    {
        get { return _Selected; }
        set
        {
            _Selected = value;
            SetActiveTexture();
        }
    }

    // Use this for initialization
    void Awake()
    {
        ButtonRef = this.gameObject.GetComponent<Button>();
        if (ButtonRef == null)
        {
            print("ButtonRef == null");
        }
        else if (IsButtonToggle)
        {
            ButtonRef.onClick.AddListener(ToggleButton);
        }
        else
        {
            // In non-toggle mode a click raises the event without changing Selected, so the
            // listener decides what the selection means.
            ButtonRef.onClick.AddListener(SelectionChanged);
        }
        Selected = IsSelected;
    }

    void SetActiveTexture()
    {
        if (Selected)
        {
            ButtonRef.image.sprite = SelectedImage;
        }
        else
        {
            ButtonRef.image.sprite = UnselectedImage;
        }
    }

    /// <summary>
    /// Toggles the button. Should only be called via ButtonRef.onClick();
    /// </summary>
    public void ToggleButton()
    {
        Selected = !Selected;
        SelectionChanged();
    }

    public void SelectionChanged()
    {
        if (OnSelectionChangedEvent != null)
        {
            OnSelectionChangedEvent(this);
        }
    }
}
