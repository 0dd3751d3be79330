/*
 * Drives the settings panel: music, sound and water quality toggles, language choice, credits and
 * tutorial. Button states are loaded from AudioOptions and WaterQualitySettings at Start, and
 * later changes go back through one shared handler. For as long as it exists, the panel listens to
 * Localization for language changes so it can swap the language button's icon.
 */
using UnityEngine;
using UnityEngine.UI;


[AddComponentMenu("Scripts/GUI/Inspect/Settings Inspector GUI")]
public class SettingsInspectorGUI : MonoBehaviour
{
	public ButtonSelectable MusicButtonSelectableRef;
	public ButtonSelectable SoundSelectableButtonRef;

	public Button LanguageButtonRef;
	public ButtonSelectable QualitySettingsButtonRef;

	public LanguageSelectionGUI LangSelectionGui;

	void Start()
	{
		Localization.InitializeLocalization();
		
		InitializeButtons();
		
		Localization.Subscribe(OnLocalizationChanged);

		// Called once directly so the icon matches the current language when the panel opens. This
		// also logs a LocalizationChange analytics event each time the panel starts.
		OnLocalizationChanged();
    }

	void OnDestroy()
	{
		// A closed panel stops hearing language changes, as LocalizedLabelGUI does.
		Localization.Unsubscribe(OnLocalizationChanged);
	}


	public void InitializeButtons()
	{
		MusicButtonSelectableRef.OnSelectionChangedEvent += HandleOnSelectionChangedEvent;
		SoundSelectableButtonRef.OnSelectionChangedEvent += HandleOnSelectionChangedEvent;
		QualitySettingsButtonRef.OnSelectionChangedEvent += HandleOnSelectionChangedEvent;

		AudioTypeData musicData = AudioOptions.GetAudioDataByName("Music");
		// A missing audio entry leaves that button in its default state.
		if ( musicData != null )
		{
			MusicButtonSelectableRef.Selected = musicData.IsEnabled;
		}
		
		AudioTypeData soundData = AudioOptions.GetAudioDataByName("Sound");
		if ( soundData != null )
		{
			SoundSelectableButtonRef.Selected = soundData.IsEnabled;
		}

		QualitySettingsButtonRef.Selected = WaterQualitySettings.UseHighQuality;
	}

	public void OnCreditsClicked()
	{
		// Loads Credits directly with Application.LoadLevel, not through LoadingUtils like the
		// tutorial buttons.
		Application.LoadLevel("Credits");
    }

	public void OnTutorialClicked()
	{
		GoogleAnalyticsHandler.GoogleAnalytics.LogEvent(new EventHitBuilder()
		                                                .SetEventCategory("MainMenu")
		                                                .SetEventAction("Tutorial"));

		LoadingUtils.LoadLevel("Tutorial");
	}

	public void OnLanguageClicked()
	{
		if ( LangSelectionGui != null )
		{
			LangSelectionGui.gameObject.SetActive(true);
		}
	}

	private void OnLocalizationChanged()
	{
		GoogleAnalyticsHandler.GoogleAnalytics.LogEvent(new EventHitBuilder()
		                                                .SetEventCategory("MainMenu")
		                                                .SetEventAction("LocalizationChange")
		                                                .SetEventLabel(Localization.CurrentLanguage));

		if ( LanguageButtonRef != null )
		{
			Image btnImage = LanguageButtonRef.GetComponent<Image>();
			if ( btnImage != null )
			{
				var nameIconPairs = FindObjectOfType<LocLanguageOracle>().LanguageRepresentationList;
				// Matches each lowercased list name against CurrentLanguage. With several matches
				// the last one wins, and with none the sprite is left unchanged.
				foreach ( NameIconPair pair in nameIconPairs )
				{
					if ( pair.Name.ToLower() == Localization.CurrentLanguage )
					{
						btnImage.sprite = pair.Icon;
					}
				}
			}
		}
	}

	public void OnWaterQualityToggle(bool isOn)
	{
		GoogleAnalyticsHandler.GoogleAnalytics.LogEvent(new EventHitBuilder()
		                                                .SetEventCategory("MainMenu")
		                                                .SetEventAction("ToggleQuality"));

		// Writes the same setting as the quality button's handler, so either control changes water
		// quality.
		WaterQualitySettings.UseHighQuality = isOn;
    }

	public void HandleOnTutorialResetClicked()
	{
		GoogleAnalyticsHandler.GoogleAnalytics.LogEvent(new EventHitBuilder()
		                                                .SetEventCategory("MainMenu")
		                                                .SetEventAction("Tutorial"));

		// Uses the same event action and scene as OnTutorialClicked.
		LoadingUtils.LoadLevel("Tutorial");
	}

	private void HandleOnSelectionChangedEvent(ButtonSelectable ButtonRef)
	{
		// All three buttons share this handler and are told apart by reference. Music and sound
		// are stored in AudioOptions and applied to the AudioManager, while quality only sets
		// WaterQualitySettings.
		if ( ButtonRef == MusicButtonSelectableRef )
		{
			AudioOptions.SetAudioEnabled("Music", ButtonRef.Selected);
			AudioManager.AudioManagerRef.MusicOn = ButtonRef.Selected;
		}
		else if ( ButtonRef == SoundSelectableButtonRef )
		{
			AudioOptions.SetAudioEnabled("Sound", ButtonRef.Selected);
			AudioManager.AudioManagerRef.SoundsOn = ButtonRef.Selected;
		}
		else if ( ButtonRef == QualitySettingsButtonRef )
		{
			WaterQualitySettings.UseHighQuality = ButtonRef.Selected;
		}
	}
}
