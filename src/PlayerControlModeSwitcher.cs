using UnityEngine;

/// <summary>
/// Osztály ami koordinálja a játékban megvhalósított Direkt/Relatív pozicionálás közötti swipek-et
/// </summary>
public class PlayerControlModeSwitcher : MonoBehaviour {

    /// <summary>
    /// Referencia a Player Controller-rel
    /// </summary>
    public PlayerController SubjectController;

    /// <summary>
    /// An instance variable for the _ControlMode field
    /// </summary>
    [SerializeField]
    private PlayerControlModes _ControlMode;
    /// <summary>
    /// Exactly one of the two controllers is enabled at a time, and both components must sit on the
    /// SubjectController object.
    /// </summary>
    public PlayerControlModes ControlMode
    {
        get { return _ControlMode; }
        set
        {
            _ControlMode = value;

            if (_ControlMode == PlayerControlModes.DIRECT)
            {
                SubjectController.GetComponent<DirectPlayerController>().enabled = true;
                SubjectController.GetComponent<RelativePlayerController>().enabled = false;
            }
            else if (_ControlMode == PlayerControlModes.RELATIVE)
            {
                SubjectController.GetComponent<DirectPlayerController>().enabled = false;
                SubjectController.GetComponent<RelativePlayerController>().enabled = true;
            }
        }
    }


    /// <summary>
    /// A képernyős kapcsoló gomb területe
    /// </summary>
    private Rect SwitchButtonRect;

#region Unity Event Handlers

    void Start () {
        // A 200 by 30 px button in the top-right corner, sized once at Start, so a later screen
        // size change does not move it.
        SwitchButtonRect = new Rect(Screen.width - 200, 0, 200, 30);
	}
	
	void Update () {

	}

    void OnGUI()
    {
        if (GUI.Button(SwitchButtonRect, "Switch Control(" + ControlMode + ")"))
        {
            //Biztonsag kedveért inverziós megoldás
            int inverse;
            // Any value other than 0 switches to DIRECT, so an unexpected mode value still ends in
            // one of the two valid modes.
            if ((int)ControlMode == 0)
            {
                inverse = (int)PlayerControlModes.RELATIVE;
            }
            else
            {
                inverse = (int)PlayerControlModes.DIRECT;
            }
            ControlMode = (PlayerControlModes)inverse;
        }
    }

#endregion


}
