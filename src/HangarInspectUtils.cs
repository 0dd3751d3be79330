using UnityEngine;

/// <summary>
/// Provides functionality for the hangar rotating the player's ship and displaying upgrade panels.
/// </summary>
public static class HangarInspectUtils
{
	/// <summary>
	/// Creates a new instance of Original, and attaches the hangar inspection script to it.
	/// </summary>
	/// <param name='Original'>The prefab to spawn.</param>
	public static GameObject DrawShip(GameObject Original)
	{
		// Instantiate returns Object, so the as-cast gives null for a prefab that isn't a
		// GameObject.
		GameObject ret = MonoBehaviour.Instantiate(Original) as GameObject;
		
		HangarShipInspector inspector = ret.GetComponent<HangarShipInspector>();
		if(inspector == null)
		{
			inspector = ret.AddComponent<HangarShipInspector>();
		}
		
		if(!ret.activeSelf)
		{
			ret.SetActive(true);
		}

		// The display pose comes from the inspector component's serialized fields. A freshly added
		// component places the ship at the origin with zero rotation.
		ret.transform.position = inspector.DisplayPosition;
		ret.transform.rotation = Quaternion.Euler(inspector.DisplayRotation);
		
		return ret;
	}
	
	/// <summary>
	/// Toggles the visible collider. When this function gets called, the engine will search for a visible collider
	/// and create/destroy one depending on the state in which it is found.
	/// </summary>
	/// <param name='Redraw'>
	/// A value indicating whether or not to redraw the ship's collider.
	/// </param>
	/// <param name='ShipObject'>
	/// The ship's instantiated gameobject.
	/// </param>
	public static void ToggleVisibleCollider(bool Redraw, GameObject ShipObject, Material VisibleColliderMaterial)
	{
		if(ShipObject == null)
		{
			return;
		}

		// Only capsule colliders are drawn. For any other collider type the as-cast gives null,
		// and CreateVisibleCollider returns without drawing.
		Collider originalCollider = ShipObject.collider;
		if(originalCollider != null)
		{
			// The lookup is by name across the whole scene, so only one visible collider is
			// expected at a time.
			GameObject visibleCollider = GameObject.Find ("visibleCollider");
			// With Redraw true and an existing capsule, it is destroyed and rebuilt. With Redraw
			// false an existing one is removed. With Redraw true and none present, nothing is
			// created.
			bool reValidated = (visibleCollider != null && Redraw);
			if(visibleCollider == null && !Redraw)
			{
				HangarInspectUtils.CreateVisibleCollider(originalCollider as CapsuleCollider, VisibleColliderMaterial);
			}
			else
			{
				GameObject.Destroy(visibleCollider);	
				if(reValidated)
				{
					HangarInspectUtils.CreateVisibleCollider(originalCollider as CapsuleCollider, VisibleColliderMaterial);
				}
			}
		}
	}

	/// <summary>
	/// Creates the visible collider.
	/// </summary>
	/// <param name='collider'>
	/// Collider.
	/// </param>
	static void CreateVisibleCollider(CapsuleCollider collider, Material VisibleColliderMaterial)
	{
		if(collider == null)
		{
			return;
		}

		GameObject visibleCollider = GameObject.CreatePrimitive(PrimitiveType.Capsule);
		visibleCollider.name = "visibleCollider";
		
		// Unity only offers a Y aligned capsule, so correct the rotation
		// to our custom axis.
		float[] correctionAngle = new float[]{0, 0, 0};
		// Capsule direction 0, 1, 2 means X, Y, Z. Direction 0 rotates 90 degrees around Z, 2
		// rotates around X, and 1 (Y) writes to index 1, which adds an unneeded Y spin to the
		// symmetric capsule.
		correctionAngle[2 - collider.direction] += 90.0f;
		
		// Set up the correct scaling and adjust for the child object.
		visibleCollider.transform.SetParent(collider.transform);
		
		// Get the object's final position from the parent.
		visibleCollider.transform.position = collider.transform.position;

		// Adding center after setting the world position offsets in the parent's local space,
		// matching how the collider's center is defined.
		visibleCollider.transform.localPosition += collider.center;
		// The primitive capsule is 1 unit wide and 2 tall, so width is radius times 2 and height
		// is halved. For example, radius 0.5 and height 4 give a scale of (1, 2, 1).
		visibleCollider.transform.localScale =
			new Vector3(
				collider.radius * 2.0f,
				collider.height / 2.0f,
				collider.radius * 2.0f);
		
		visibleCollider.transform.localRotation = Quaternion.Euler(new Vector3(correctionAngle[0], correctionAngle[1], correctionAngle[2]));
		
		// Change the object's material.
		visibleCollider.renderer.material = VisibleColliderMaterial;
	}
	/// <summary>
	/// Only one window is tracked. Opening any toggled window destroys the previous one so two
	/// never overlap.
	/// </summary>
	static GameObject _LastWindow = null;

	/// <summary>
	/// Destroys the last opened window. Used when the player opens a window but does not click the close button.
	/// </summary>
	public static void CloseInfoWindows()
	{
		// The windows named here are left open when CloseInfoWindows is called. Only other windows
		// are destroyed and have the rotation lock released.
		if(_LastWindow != null
			&& _LastWindow.name != "jobSelectionGUI"
			&& _LastWindow.name != "newsDisplayWindow"
			&& _LastWindow.name != "pvpChallengeWindow"
			&& _LastWindow.name != "pvpEventWindow")
		{
			MonoBehaviour.Destroy(_LastWindow);
			HangarShipInspector.ToggleRotationLock(false);
		}
	}
	
	/// <summary>
	/// Toggles the news display.
	/// </summary>
	public static void ToggleNewsDisplay(GameObject NewsDisplayWindowPrefab)
	{
		GameObject NewsDisplay = GameObject.Find("newsDisplayWindow");
		if(NewsDisplay != null)
		{
			HangarShipInspector.ToggleRotationLock(false);
			MonoBehaviour.Destroy(NewsDisplay);
		}
		else
		{
			// The old window is destroyed without releasing the lock, because the new window locks
			// rotation again right away.
			if(_LastWindow != null)
			{
				MonoBehaviour.Destroy(_LastWindow);
			}
			
			NewsDisplay = MonoBehaviour.Instantiate(NewsDisplayWindowPrefab) as GameObject;
			NewsDisplay.name = "newsDisplayWindow";
			
			NewsDisplayWindowGUI CG = NewsDisplay.GetComponent<NewsDisplayWindowGUI>();
			if(CG != null)
			{
				CG.InitializeNewsDisplay();
			}
			
			_LastWindow = NewsDisplay;
			HangarShipInspector.ToggleRotationLock(true);
		}
	}
	
	/// <summary>
	/// Toggles the hangar menu.
	/// </summary>
	public static void ToggleHangarMenu(GameObject HangarMenuPrefab)
	{
		GameObject HangarMenu = GameObject.Find("hangarMenuHolder");
		if(HangarMenu != null)
		{
			HangarShipInspector.ToggleRotationLock(false);
			MonoBehaviour.Destroy(HangarMenu);
		}
		else
		{
			if(_LastWindow != null)
			{
				MonoBehaviour.Destroy(_LastWindow);
			}
			
			HangarMenu = MonoBehaviour.Instantiate(HangarMenuPrefab) as GameObject;
			HangarMenu.name = "hangarMenuHolder";
			
			_LastWindow = HangarMenu;
			HangarShipInspector.ToggleRotationLock(true);
		}
	}

	/// <summary>
	/// Toggles the pvp challenge window.
	/// </summary>
	public static void TogglePvpChallengeWindow(GameObject PvpChallengeWindowPrefab)
	{
		GameObject PvpChallenge = GameObject.Find("pvpChallengeWindow");
		if(PvpChallenge != null)
		{
			HangarShipInspector.ToggleRotationLock(false);
			MonoBehaviour.Destroy(PvpChallenge);
		}
		else
		{
			if(_LastWindow != null)
			{
				MonoBehaviour.Destroy(_LastWindow);
			}
			
			PvpChallenge = MonoBehaviour.Instantiate(PvpChallengeWindowPrefab) as GameObject;
			PvpChallenge.name = "pvpChallengeWindow";
			
			PvpChallengeWindow CG = PvpChallenge.GetComponent<PvpChallengeWindow>();
			if(CG != null)
			{
				CG.InitializeChallengeWindow();
			}
			
			_LastWindow = PvpChallenge;
			HangarShipInspector.ToggleRotationLock(true);
		}
	}

	/// <summary>
	/// Toggles the pvp event window.
	/// </summary>
	public static void TogglePvpEventWindow(GameObject PvpEventWindowPrefab)
	{
		GameObject PvpEvent = GameObject.Find("pvpEventWindow");
		if(PvpEvent != null)
		{
			HangarShipInspector.ToggleRotationLock(false);
			MonoBehaviour.Destroy(PvpEvent);
		}
		else
		{
			if(_LastWindow != null)
			{
				MonoBehaviour.Destroy(_LastWindow);
			}
			
			PvpEvent = MonoBehaviour.Instantiate(PvpEventWindowPrefab) as GameObject;
			PvpEvent.name = "pvpEventWindow";
			
			PvpEventWindowGUI CG = PvpEvent.GetComponent<PvpEventWindowGUI>();
			if(CG != null)
			{
				CG.InitializeEventWindow();
			}
			
			_LastWindow = PvpEvent;
			HangarShipInspector.ToggleRotationLock(true);
		}
	}
	
	/// <summary>
	/// Shows the storage gui.
	/// </summary>
	public static void ToggleStorageGUI(GameObject ResourceStoragePrefab)
	{
		GameObject StorageGUI = GameObject.Find("resourceStorageGUI");
		if(StorageGUI != null)
		{
			HangarShipInspector.ToggleRotationLock(false);
			MonoBehaviour.Destroy(StorageGUI);
		}
		else
		{
			if(_LastWindow != null)
			{
				MonoBehaviour.Destroy(_LastWindow);
			}
			
			StorageGUI = MonoBehaviour.Instantiate(ResourceStoragePrefab) as GameObject;
			StorageGUI.name = "resourceStorageGUI";
			
			ResourceStorageGUI RSG = StorageGUI.GetComponent<ResourceStorageGUI>();
			if(RSG != null)
			{
				RSG.InitializeResourceStorageGUI(MonoBehaviour.FindObjectOfType<ResourceStorageOwnerAccount>());
			}
			
			_LastWindow = StorageGUI;
			HangarShipInspector.ToggleRotationLock(true);
		}
	}
	
	/// <summary>
	/// Shows the upgrade display gui.
	/// </summary>
	/// <param name='ShipUpgradeDisplayPrefab'>
	/// Ship upgrade display prefab.
	/// </param>
	public static void ToggleUpgradeDisplayGUI(GameObject ShipUpgradeDisplayPrefab)
	{
		GameObject UpgradeGUI = GameObject.Find("shipUpgradeDisplayGUI");
		if(UpgradeGUI != null)
		{
			HangarShipInspector.ToggleRotationLock(false);
			MonoBehaviour.Destroy(UpgradeGUI);
		}
		else
		{
			if(_LastWindow != null)
			{
				MonoBehaviour.Destroy(_LastWindow);
			}
			
			UpgradeGUI = MonoBehaviour.Instantiate(ShipUpgradeDisplayPrefab) as GameObject;
			UpgradeGUI.name = "shipUpgradeDisplayGUI";
			
			ShipUpgradeDisplayGUI SUDG = UpgradeGUI.GetComponent<ShipUpgradeDisplayGUI>();
			if(SUDG != null)
			{
				SUDG.InitializeShipUpgradeDisplay();
			}
			
			_LastWindow = UpgradeGUI;
			HangarShipInspector.ToggleRotationLock(true);
		}
	}
	
	/// <summary>
	/// Toggles the job selection GUI.
	/// </summary>
	public static void ToggleJobSelectionGUI(GameObject JobSelectionPrefab)
	{
		GameObject JobSelectionGUI = GameObject.Find("jobSelectionGUI");
		if(JobSelectionGUI != null)
		{
			HangarShipInspector.ToggleRotationLock(false);
			MonoBehaviour.Destroy(JobSelectionGUI);
			// Closing job selection logs the hangar screen again, so analytics returns to the
			// hangar view.
			GoogleAnalyticsHandler.GoogleAnalytics.LogScreen(new AppViewHitBuilder().SetScreenName("Hangar"));
		}
		else
		{
			if(_LastWindow != null)
			{
				MonoBehaviour.Destroy(_LastWindow);
			}
			
			JobSelectionGUI = MonoBehaviour.Instantiate(JobSelectionPrefab) as GameObject;
			JobSelectionGUI.name = "jobSelectionGUI";
			
			global::JobSelectionGUI JSG = JobSelectionGUI.GetComponent<global::JobSelectionGUI>();
			if(JSG != null)
			{
				JSG.InitializeJobSelection();
			}
			
			// One job window prefab can carry either or both components, and each present
			// component is initialized.
			DalbeMexJobWindowGUI PIJWG = JobSelectionGUI.GetComponent<DalbeMexJobWindowGUI>();
			if(PIJWG != null)
			{
				PIJWG.InitializeWindow();
			}
			
			_LastWindow = JobSelectionGUI;
			HangarShipInspector.ToggleRotationLock(true);
			GoogleAnalyticsHandler.GoogleAnalytics.LogScreen(new AppViewHitBuilder().SetScreenName("JobSelection"));
		}
	}

	/// <summary>
	/// Toggles the info panel.
	/// </summary>
	public static void ToggleInfoPanel(RectTransform InfoPanelHolder, GameObject PanelPrefab, int CurrentShip)
	{
		bool GuiAdded = false;
		// Panels are matched to prefabs by name, so a spawned panel keeps the prefab's name to be
		// found on later toggles. All other panels are hidden, leaving at most one visible.
		for(int i = 0; i < InfoPanelHolder.childCount; i++)
		{
			GameObject child = InfoPanelHolder.GetChild(i).gameObject;

			if(child.name != PanelPrefab.name)
			{
				child.SetActive(false);
			}
			else
			{
				GuiAdded = true;
				child.SetActive(!child.activeSelf);
			}
		}
		
		if(!GuiAdded)
		{
			GameObject NewGuiPanel = MonoBehaviour.Instantiate(PanelPrefab) as GameObject;
			// Passing false keeps the prefab's layout values rather than preserving its world
			// position under the UI parent.
			NewGuiPanel.transform.SetParent(InfoPanelHolder, false);
			NewGuiPanel.name = PanelPrefab.name;
			NewGuiPanel.SetActive(true);
			InfoPanelGUI IPG = NewGuiPanel.GetComponent<InfoPanelGUI>();
			if(IPG != null)
			{
				IPG.InitializePanel(CurrentShip);
			}
		}
	}
}
