/*
 * Runs the hangar screen. It shows one owned ship at a time, lets the player step through the
 * fleet or pick from a roll-down list, and opens the other hangar windows. SetInspectedShip is the
 * hub: it resolves the index against ShipOwnerAccount, redraws the model, name and perk, refreshes
 * the info panels and rebuilds the list. _CurrentShip mirrors the account's CurrentShip and is
 * read by the list builder and by RollDropdown. _ShouldCloseDropdown and _LastRollState record
 * whether the list and the stats buttons are open, and each toggle flips them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Soomla.Store;

[AddComponentMenu("Scripts/GUI/Inspect/Hangar Inspect GUI")]
public class HangarInspectGUI : MonoBehaviour
{
	private int               _CurrentShip;
	private GameObject        _CurrentShipObject;
	/// <summary>
	/// True while the ship list is open. RollDropdown flips it at the start of each roll, and
	/// Update reads it to close the list on a stray touch.
	/// </summary>
	private bool              _ShouldCloseDropdown;
	private ShipOwnerAccount  _ShipOwnerAccRef;
	/// <summary>
	/// Starts at 0. After each stats click it holds 1 or -1, the value just sent to StatsAnimator,
	/// so it keeps the direction after the animator is reset to 0.
	/// </summary>
	private int               _LastRollState;

	public float MenuRollSpeed = 3.0f;

	public Button CurrentShipButton;

	public RectTransform ShipListHolder;
	public RectTransform PerkHolder;

	public GameObject InspectButton;

	public Animator StatsAnimator;
	public Material VisibleColliderMaterial;
	
	public RectTransform InfoPanelHolder;

	public GameObject ResourceStoragePrefab;
	public GameObject ShipUpgradeDisplayPrefab;
	public GameObject JobSelectionPrefab;
	public GameObject HangarMenuPrefab;
	public PvpChallengeWindow PvpChallengeWindowPrefab;
	public PvpEventWindowGUI PvpEventWindowPrefab;

	public GameObject HoloBoards;

	private	void Start()
	{
		// If no account exists yet, SetInspectedShip looks it up again. Without an account no ship
		// is drawn and the list stays empty.
		_ShipOwnerAccRef = FindObjectOfType<ShipOwnerAccount>();
		if ( _ShipOwnerAccRef != null )
		{
			_CurrentShip = _ShipOwnerAccRef.CurrentShip;
		}

		Localization.InitializeLocalization();

		RectTransform statsButtonList = GUIUtils.GetChild(GetComponent<RectTransform>(), "statsButtonHolder");

		if ( statsButtonList != null )
		{
			foreach ( RectTransform childButton in statsButtonList )
			{
				childButton.anchoredPosition = new Vector2(-childButton.rect.width, childButton.anchoredPosition.y);
			}
		}

		// The webcall completes later. Its callback only toggles the "flash" child: shown when the
		// reply text matches the expected value, hidden otherwise, and left unchanged on an error.
		WebCallUtils.CreateWebcall("IS_THERE_AN_EVENT_RUNNIG", "http://events.example/ev_stats/ev_event.php", delegate(WWW result)
		{
			if ( !string.IsNullOrEmpty(result.error) )
			{
				Debug.LogWarning("There was an error in the webcall:\n" + result.error);
				return;
			}
			transform.GetChild("flash").gameObject.SetActive(result.text == "YEP");
		});

		SetInspectedShip(_CurrentShip);
	}
	
	void Update()
	{
		if ( Input.GetKeyDown(KeyCode.Escape) )
		{
			// While the generator is focused, Escape goes to the generator camera instead of
			// opening the quit dialog.
			GeneratorCameraHandler generatorCam = FindObjectOfType<GeneratorCameraHandler>();
			if ( generatorCam != null && generatorCam.IsGeneratorFocused )
			{
				generatorCam.ChangeCameraPosition();
			}
			else
			{
				// The dialog is found by its name, so repeated Escape presses open only one while
				// it exists.
				if ( GameObject.Find("QuitDialog") == null )
				{
					PopupGUI quitDialog = Instantiate(Resources.Load<PopupGUI>("confirmationPopup")) as PopupGUI;
					quitDialog.name = "QuitDialog";
	
					quitDialog.InitializePopup("Do you want to quit?", delegate
					{
						Application.Quit();
					}, null);
	
					LocalizedLabelGUI label = quitDialog.OkButton.GetComponentInChildren<LocalizedLabelGUI>();
					if ( label != null )
					{
						// Both buttons get fixed text. The localization is set to -1 before
						// TextComponent is written directly, the same pattern used below for the
						// multiple-boosts perk description.
						label.SetLocalization(-1);
						label.TextComponent.text = "Yes";
					}
					
					label = quitDialog.CancelButton.GetComponentInChildren<LocalizedLabelGUI>();
					if ( label != null )
					{
						label.SetLocalization(-1);
						label.TextComponent.text = "No";
					}
				}
			}
		}

		if ( _ShouldCloseDropdown )
		{
			bool shouldClose = false;
			shouldClose = Input.touchCount > 0;

			if ( shouldClose )
			{
				// Any touch while the list is open closes it, unless the selected UI object has a
				// Button. RollDropdown flips _ShouldCloseDropdown before its first yield, so a
				// held touch triggers this only once.
				if ( EventSystem.current.currentSelectedGameObject == null || EventSystem.current.currentSelectedGameObject.GetComponent<Button>() == null )
				{
					CurrentShipButtonClicked();
				}
			}
		}
	}

	public void DrawShipList()
	{
		// Destroy is deferred to the end of the frame, so childCount does not shrink during this
		// loop and every old button is removed. The old buttons remain children until then.
		for ( int i = 0; i < ShipListHolder.childCount; i++ )
		{
			Destroy(ShipListHolder.GetChild(i).gameObject);
		}

		if ( _ShipOwnerAccRef == null )
		{
			return;
		}

		for ( int i = 0; i < _ShipOwnerAccRef.OwnedShipCount; i++ )
		{
			GameObject buttonObject = Instantiate(InspectButton) as GameObject;
			buttonObject.name = "Ship_ " + i;
			buttonObject.GetComponent<RectTransform>().SetParent(ShipListHolder);

			// The entry for the ship already shown is disabled, so it cannot be clicked.
			if ( i == _CurrentShip )
			{
				buttonObject.GetComponent<Button>().interactable = false;
			}
			InspectButtonGUI buttonGUI = buttonObject.GetComponent<InspectButtonGUI>();
			if ( buttonGUI != null )
			{
				// An entry whose prefab is missing stays in the list with no label, an index of -1
				// and no click handler.
				Ship shipPrefab = ShipPrefabList.GetShipPrefab(_ShipOwnerAccRef.GetShipIDByIndex(i));
				if ( shipPrefab != null )
				{
					buttonGUI.InitializeInspectButton(i, shipPrefab.LocalizedName, InspectButtonClickedCallback);
				}
			}
		}
	}

	private void SetInspectedShip(int ShipIndex)
	{
		GeneratorCameraHandler generatorCam = FindObjectOfType<GeneratorCameraHandler>();
		// While the generator is focused the call is ignored entirely, so the current model and
		// index stay unchanged.
		if ( generatorCam != null && generatorCam.IsGeneratorFocused )
		{
			return;
		}

		if ( _ShipOwnerAccRef == null )
		{
			_ShipOwnerAccRef = FindObjectOfType<ShipOwnerAccount>();
		}

		if ( _CurrentShipObject != null )
		{
			// The old model is removed before the index is checked, so with no owned ships the
			// hangar shows no ship.
			Destroy(_CurrentShipObject);
		}

		if ( CheckShipIndexValidity(ShipIndex) )
		{
			// This reads _CurrentShip, which CheckShipIndexValidity has just set to the wrapped
			// index. A null prefab stops here with the old model already gone and the list not
			// rebuilt.
			Ship shipPrefab = ShipPrefabList.GetShipPrefab(_ShipOwnerAccRef.GetShipIDByIndex(_CurrentShip));
			if ( shipPrefab == null )
			{
				return;
			}
			
			_CurrentShipObject = HangarInspectUtils.DrawShip(shipPrefab.HangarPrefab);
			
			LocalizedLabelGUI label = CurrentShipButton.GetComponentInChildren<LocalizedLabelGUI>();
			if ( label != null )
			{
				label.SetLocalization(shipPrefab.LocalizedName);
			}
		
			bool hasPerk = shipPrefab.Perk != null && !string.IsNullOrEmpty(shipPrefab.Perk.Name);
			PerkHolder.gameObject.SetActive(hasPerk);
			if ( hasPerk )
			{
				// Multiple-boost perks show their own description as plain text. Other perks show
				// their localized name, filled with their single localization variable.
				if ( shipPrefab.Perk is ShipPerkMultipleBoosts )
				{
					LocalizedLabelGUI txt = PerkHolder.GetComponentInChildren<LocalizedLabelGUI>();
					txt.SetLocalization(-1);
					txt.TextComponent.text = (shipPrefab.Perk as ShipPerkMultipleBoosts).PerkDescription;
				}
				else
				{
					LocalizedLabelGUI txt = PerkHolder.GetComponentInChildren<LocalizedLabelGUI>();
					if ( txt != null )
					{
						txt.SetLocalization(shipPrefab.Perk.LocalizedName, new LocalizationVariablePair[]{shipPrefab.Perk.GetLocalizationVariable()});
					}
				}
			}
			
			// Each child panel with InfoPanelGUI redraws for the new index. Inactive panels hold
			// the redraw until they are enabled.
			foreach ( RectTransform panel in InfoPanelHolder )
			{
				InfoPanelGUI panelGUI = panel.GetComponent<InfoPanelGUI>();
				
				if ( panelGUI != null )
				{
					panelGUI.RedrawForShip(_CurrentShip);
				}
			}

			HangarInspectUtils.ToggleVisibleCollider(true, _CurrentShipObject, VisibleColliderMaterial);
			
			DrawShipList();
		}
	}

	/// <summary>
	/// Wraps the index around rather than clamping it: with 3 ships, 3 becomes 0 and -1 becomes 2.
	/// Returns false only when there is no account or no ships are owned. Has the side effect of
	/// writing the result back to the account.
	/// </summary>
	private bool CheckShipIndexValidity(int ShipIndex)
	{
		if ( _ShipOwnerAccRef == null || _ShipOwnerAccRef.OwnedShipCount == 0 )
		{
			return false;
		}

		_CurrentShip = ShipIndex;
		if ( _CurrentShip > _ShipOwnerAccRef.OwnedShipCount-1 )
		{
			_CurrentShip = 0;
		}
		else if ( _CurrentShip < 0 )
		{
			_CurrentShip = _ShipOwnerAccRef.OwnedShipCount-1;
		}

		_ShipOwnerAccRef.CurrentShip = _CurrentShip;

		return true;
	}

	public void InspectButtonClickedCallback(InspectButtonGUI button)
	{
		if ( button != null )
		{
			SetInspectedShip(button.InspectedItemIndex);
		}
	}

	public void NextShipButtonClicked()
	{
		// CheckShipIndexValidity wraps the index if it goes past either end.
		SetInspectedShip(_CurrentShip + 1);
	}
	
	public void PrevShipButtonClicked()
	{	
		SetInspectedShip(_CurrentShip - 1);
	}

	public void CurrentShipButtonClicked()
	{
		GeneratorCameraHandler generatorCam = FindObjectOfType<GeneratorCameraHandler>();
		// Generator focus blocks opening the list but still lets an open list close.
		if ( generatorCam != null && generatorCam.IsGeneratorFocused && !_ShouldCloseDropdown )
		{
			return;
		}

		// The coroutine is started by name so that StopCoroutine can end a roll in progress. The
		// new run reads the already flipped flag and rolls the other way. Example: the list is
		// half open and a click arrives, the flag is true, so it rolls back up.
		StopCoroutine("RollDropdown");
		StartCoroutine("RollDropdown");
	}
	
	public void OnToggleHitboxButtonClicked()
	{
		GoogleAnalyticsHandler.GoogleAnalytics.LogEvent(new EventHitBuilder()
		                                                .SetEventCategory("Hangar")
		                                                .SetEventAction("ToggleHitbox"));

		// Flips the hitbox display on the current model. A model without ShipHitboxDisplay is left
		// as it is.
		if ( _CurrentShipObject.GetComponent<ShipHitboxDisplay>() != null )
		{
			_CurrentShipObject.GetComponent<ShipHitboxDisplay>().enabled = !_CurrentShipObject.GetComponent<ShipHitboxDisplay>().enabled;
		}
	}

	public void OnToggleInfoPanelButtonClicked(int PanelIndex)
	{
		GoogleAnalyticsHandler.GoogleAnalytics.LogEvent(new EventHitBuilder()
		                                                .SetEventCategory("Hangar")
		                                                .SetEventAction("ToggleInfo"));

		HangarInspectUtils.ToggleUpgradeDisplayGUI(ShipUpgradeDisplayPrefab);
	}

	public void OnShopButtonClicked()
	{
		GoogleAnalyticsHandler.GoogleAnalytics.LogEvent(new EventHitBuilder()
		                                                .SetEventCategory("Hangar")
		                                                .SetEventAction("Shop"));

		LoadingUtils.LoadLevel("Shop");
	}

	public void OnJobsButtonClicked()
	{
		GoogleAnalyticsHandler.GoogleAnalytics.LogEvent(new EventHitBuilder()
		                                                .SetEventCategory("Hangar")
		                                                .SetEventAction("JobSelection"));


		HangarInspectUtils.ToggleJobSelectionGUI(JobSelectionPrefab);
	}

	public void OnStatsButtonClicked()
	{
		GoogleAnalyticsHandler.GoogleAnalytics.LogEvent(new EventHitBuilder()
		                                                .SetEventCategory("Hangar")
		                                                .SetEventAction("Stats"));

		// When the stats buttons are out (last state 1), this click also closes the info windows
		// before rolling the buttons back.
		if ( _LastRollState > 0 )
		{
			HangarInspectUtils.CloseInfoWindows();
		}

		StopCoroutine("RollStatsButtons");
		StartCoroutine("RollStatsButtons");
	}

	public void OnResourceStorageInfoPressed()
	{
		GoogleAnalyticsHandler.GoogleAnalytics.LogEvent(new EventHitBuilder()
		                                                .SetEventCategory("Hangar")
		                                                .SetEventAction("StorageInfo"));

		HangarInspectUtils.ToggleStorageGUI(ResourceStoragePrefab);
	}
	
	public void OnHangarMenuClicked()
	{
		HangarInspectUtils.ToggleHangarMenu(HangarMenuPrefab);
	}

	public void OnPvpChallengeClicked()
	{
		// PvP windows need a Facebook login through Soomla Profile. Without it, one notification
		// popup is shown, found by name so repeat clicks do not stack it.
		if (  Soomla.Profile.SoomlaProfile.IsLoggedIn(Soomla.Profile.Provider.FACEBOOK) )
		{
			HangarInspectUtils.TogglePvpChallengeWindow(PvpChallengeWindowPrefab.gameObject);
		}
		else
		{
			if ( GameObject.Find("FacebookNotification") == null )
			{
				PopupGUI notification = Instantiate(Resources.Load<PopupGUI>("notificationPopup")) as PopupGUI;
				notification.name = "FacebookNotification";
				notification.InitializePopup("This feature requires facebook login.");
			}
		}
	}

	public void OnPvpEventsClicked()
	{
		if (  Soomla.Profile.SoomlaProfile.IsLoggedIn(Soomla.Profile.Provider.FACEBOOK) )
		{
			HangarInspectUtils.TogglePvpEventWindow(PvpEventWindowPrefab.gameObject);
		}
		else
		{
			if ( GameObject.Find("FacebookNotification") == null )
			{
				// The popup name is shared with the challenge button, so a popup from either
				// button blocks the other.
				PopupGUI notification = Instantiate(Resources.Load<PopupGUI>("notificationPopup")) as PopupGUI;
				notification.name = "FacebookNotification";
				notification.InitializePopup("This feature requires facebook login.");
			}
		}
	}

	IEnumerator RollStatsButtons()
	{
		// Alternates the animator between 1 and -1 on each click. After one second rollState goes
		// back to 0.
		StatsAnimator.SetInteger("rollState", _LastRollState > 0 ? -1 : 1);
		_LastRollState = StatsAnimator.GetInteger("rollState");

		yield return new WaitForSeconds(1.0f);
		
		StatsAnimator.SetInteger("rollState", 0);
	}

	IEnumerator RollDropdown()
	{
		// Each list entry gets 5% of the screen height. With a 1000 pixel screen and 4 entries the
		// target is 200, and the roll stops once the height passes 180, which is 90% of that.
		float heightPerObject = 0.05f;
		Ship shipPrefab = ShipPrefabList.GetShipPrefab(_ShipOwnerAccRef.GetShipIDByIndex(_CurrentShip));

		if ( _ShouldCloseDropdown )
		{
			// Restores the perk panel hidden while the list was open, by SetInspectedShip's check.
			PerkHolder.gameObject.SetActive(shipPrefab.Perk != null && !string.IsNullOrEmpty(shipPrefab.Perk.Name));
			_ShouldCloseDropdown = !_ShouldCloseDropdown;
			//Rolling up
			while ( ShipListHolder.sizeDelta.y > MenuRollSpeed/5.0f )
			{
				ShipListHolder.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Mathf.Lerp(ShipListHolder.sizeDelta.y, 0.0f, MenuRollSpeed * Time.deltaTime));
				yield return new WaitForEndOfFrame();
			}
			
			ShipListHolder.gameObject.SetActive(false);
		}
		else
		{
			PerkHolder.gameObject.SetActive(false);
			
			_ShouldCloseDropdown = !_ShouldCloseDropdown;

			//Rolling down
			if ( !ShipListHolder.gameObject.activeSelf )
			{
				ShipListHolder.gameObject.SetActive(true);
				ShipListHolder.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 0.0f);
			}

			while ( ShipListHolder.sizeDelta.y < Screen.height * heightPerObject * ShipListHolder.childCount * 0.9f )
			{
				ShipListHolder.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Mathf.Lerp(ShipListHolder.sizeDelta.y, Screen.height * heightPerObject * ShipListHolder.childCount, MenuRollSpeed * Time.deltaTime));
				yield return new WaitForEndOfFrame();
			}
		}
	}
}
