/*
 * Scrollable weapon picker for one weapon slot. After a short delay it finds the player's
 * WeaponUser and builds one row per available weapon in a client area one viewport tall per
 * weapon. It then scrolls to the weapon already on the slot and syncs the autofire toggle.
 * Scrolling maps the normalized position to a list index and switches the slot's weapon whenever
 * that index changes. Ending a drag or pressing a row starts FocusCurrentWeapon, which eases the
 * list onto _CurrentItem. The scroll handler, row presses and the focus coroutine all share that
 * index.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class WeaponSwitchGUI : MonoBehaviour 
{
    #region Public Members
    public WeaponSlots RepresentedSlot;
    public WeaponUser WeaponUserRef;
    public PlayerController PlayerControllerRef;
    public RectTransform WeaponInfoPrefab;
    #endregion

    #region Private Members
    /// <summary>
    /// Index into AvailableWeapons of the row the list is centred on.
    /// </summary>
    private int _CurrentItem = 0;
    #endregion

    #region Scene References
    public ScrollRect WeaponListScroll;
    public RectTransform WeaponListClientArea;
    #endregion

    #region Public Variables
    public float SnapSpeed = 3f;
    #endregion

	// Use this for initialization
	void Start ()
    {
        // It is started by name, which lets StopCoroutine by name elsewhere stop it.
        StartCoroutine("DelayedSetup");        
	}
	
	// Update is called once per frame
	void Update () 
    {
        // The list is scrollable only while the game runs at half speed or slower.
        WeaponListScroll. vertical = Time.timeScale <= 0.5f;
	}

    private IEnumerator DelayedSetup()
    {
        // The delay is measured in scaled game time.
        yield return new WaitForSeconds(0.1f);
        SetupWeaponList();
        Toggle autofireToggle = GetComponentInChildren<Toggle>();
        if (autofireToggle != null)
        {
            // With no player controller, the toggle is forced off and setup ends.
            if(PlayerControllerRef == null)
            {
                if((PlayerControllerRef = FindObjectOfType<PlayerController>()) == null)
                {
                    autofireToggle.isOn = false;
                    yield break;
                }
            }

            switch (RepresentedSlot)
            {
                case WeaponSlots.PRIMARY:
                    autofireToggle.isOn = PlayerControllerRef.PrimaryAutoFire;
                    break;
                case WeaponSlots.SECONDARY:
                    autofireToggle.isOn = PlayerControllerRef.SecondaryAutoFire;
                    break;
                default:
                    autofireToggle.isOn = false;
                    break;
            }    
        }
    }

    private IEnumerator FocusCurrentWeapon(bool UseDelay)
    {
        if(UseDelay == true)
            yield return new WaitForSeconds(1.0f * Time.timeScale);

        ScrollRect weaponListScroll = WeaponListClientArea.parent.GetComponent<ScrollRect>();
        if(weaponListScroll != null)
        {
            // Row 0 sits at the top, which is normalized position 1. With one weapon the divisor
            // is kept at 1, so that row stays at the top.
            float targetPercentage = 1 - ((float)(_CurrentItem) / (float)Mathf.Max(1, WeaponUserRef.AvailableWeapons.Count - 1));
            // The loop stops once the scroll is within 0.001 of the target.
            while(Mathf.Abs(weaponListScroll.verticalNormalizedPosition - targetPercentage) > 0.001f)
            {                
                    weaponListScroll.verticalNormalizedPosition = Mathf.Lerp(weaponListScroll.verticalNormalizedPosition, 
                        targetPercentage, SnapSpeed * Time.deltaTime * (1f / Time.timeScale));
                    yield return new WaitForEndOfFrame();
            }
        }
    }

    private void SetupWeaponList()
    {        
        if(WeaponUserRef == null)
        {
            PlayerController Controlable = FindObjectOfType<PlayerController>();
            if(Controlable == null)
                return;
            if((WeaponUserRef = Controlable.GetComponentInChildren<WeaponUser>()) == null)
                return;
        }

        // The client area is sized to one viewport per weapon, so a 100px viewport with 4 weapons
        // gives 400px.
        WeaponListClientArea.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, (WeaponListClientArea.parent as RectTransform).rect.height * WeaponUserRef.AvailableWeapons.Count);
        //Iterate on each weapon and create one row for each one of them
        foreach(Weapon weapon in WeaponUserRef.AvailableWeapons)
        {
            RectTransform New = Instantiate(WeaponInfoPrefab) as RectTransform;
            New.SetParent(WeaponListClientArea);
            WeaponInfoRowGUI infoSetter = New.GetComponent<WeaponInfoRowGUI>();
            if(infoSetter != null)
            {
                infoSetter.InitializeWeaponInfoRow(weapon, WeaponUserRef);
                // A row press advances to the next weapon rather than selecting that row's weapon.
                infoSetter.GetComponent<Button>().onClick.AddListener(OnWeaponPanelPressed);
            }
        }

        _CurrentItem = WeaponUserRef.AvailableWeapons.IndexOf(WeaponUserRef.GetWeaponOnSlot(RepresentedSlot));
        ScrollRect weaponListScroll = WeaponListClientArea.parent.GetComponent<ScrollRect>();
        if(weaponListScroll != null)
        {
            // With 4 weapons and the slot weapon at index 2, the target is 1 - 2/3 ≈ 0.33.
            float targetPercentage = 1 - ((float)(_CurrentItem) / (float)Mathf.Max(1, WeaponUserRef.AvailableWeapons.Count - 1));
            weaponListScroll.verticalNormalizedPosition = targetPercentage;
        }
    }

    public void OnScrollRectValueChanged(Vector2 Value)
    {
        int AvailableWeaponsCount = WeaponUserRef.AvailableWeapons.Count;
        if (AvailableWeaponsCount > 0)
        {
            // This inverts the target mapping: y = 0.33 with 4 weapons gives round(0.67 × 3) = 2.
            // During a drag, every index passed through switches the weapon.
            int CurrentItem = Mathf.RoundToInt(((1 - Value.y) * (float)(AvailableWeaponsCount - 1)));
            if (_CurrentItem != CurrentItem)
            {
                _CurrentItem = CurrentItem;
                // The clamp keeps the index inside the list when the normalized position leaves
                // the 0..1 range.
                _CurrentItem = Mathf.Max(0, Mathf.Min(_CurrentItem, AvailableWeaponsCount - 1));
                WeaponUserRef.SwitchWeapon(RepresentedSlot, WeaponUserRef.AvailableWeapons[_CurrentItem]);
            }
        }
    }

    /// <summary>
    /// Starting a drag stops the focus ease so it does not fight the user. Releasing restarts it
    /// with its delay.
    /// </summary>
    public void OnDragEvent(bool IsStarting)
    {
        if (IsStarting)
        {
            StopCoroutine("FocusCurrentWeapon");
        }
        else
        {
            StartCoroutine("FocusCurrentWeapon", true);
        }
    }

    public void ToggleAutofireonSlot(bool isOn)
    {
        if(PlayerControllerRef == null)
        {
            if ((PlayerControllerRef = FindObjectOfType<PlayerController>()) == null)
            {
                return;
            }
        }

        // Only PRIMARY and SECONDARY slots have autofire flags. Other slots are ignored.
        if (RepresentedSlot == WeaponSlots.PRIMARY)
        {
            PlayerControllerRef.PrimaryAutoFire = isOn;
        }

        if (RepresentedSlot == WeaponSlots.SECONDARY)
        {
            PlayerControllerRef.SecondaryAutoFire = isOn;
        }
    }

    public void OnWeaponPanelPressed()
    {
        // The index wraps to the first weapon after the last, and the list eases to it without
        // delay.
        _CurrentItem++;
        if(_CurrentItem >= WeaponUserRef.AvailableWeapons.Count)
        {
            _CurrentItem = 0;
        }
        
        StopCoroutine("FocusCurrentWeapon");
        StartCoroutine("FocusCurrentWeapon", false);
    }
}
