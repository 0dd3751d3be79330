/*
 * Reports clicks on one ship-list entry back to the code that set it up, passing itself so the
 * handler can read the entry's index.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla;

public delegate void InspectButtonClickedEventHandler(InspectButtonGUI button);

[AddComponentMenu("Scripts/GUI/Inspect/Inspect Button GUI")]
public class InspectButtonGUI : MonoBehaviour
{
	private int _InspectedItemIndex = -1;
	
	public LocalizedLabelGUI ItemNameText;

	public int InspectedItemIndex
	{
		get { return _InspectedItemIndex; }
	}

	private event InspectButtonClickedEventHandler _OnInspectButtonClicked;

	public void InitializeInspectButton(int InspectedItemIndex, int InspectedItemName, InspectButtonClickedEventHandler OnInspectButtonClicked)
	{
		_InspectedItemIndex = InspectedItemIndex;
		// Handlers accumulate: initializing twice makes one click call both. The index stays -1
		// until this runs.
		_OnInspectButtonClicked += OnInspectButtonClicked;

		if ( ItemNameText != null )
		{
			ItemNameText.SetLocalization(InspectedItemName);
		}
	}

	public void OnButtonClicked()
	{
		if ( _OnInspectButtonClicked != null )
		{
			_OnInspectButtonClicked(this);
		}
	}
}
