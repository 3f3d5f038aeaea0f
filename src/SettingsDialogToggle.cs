/*
 * Links a UI Toggle to one of two app settings. Start loads the stored value into the toggle and
 * then subscribes. Each change plays a sound and writes the setting back, and the Music option
 * also switches the music.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Events;

public class SettingsDialogToggle : MonoBehaviour {

	public enum SettingsValues {
		Music,
		KeepPuzzlesAssembled
	}

	Toggle toggle;
	public AudioClip toggleSound;

	public SettingsValues settingsValue;

	void Start () {
		toggle = GetComponent<Toggle>();
		switch (settingsValue) {
			case SettingsValues.Music: toggle.isOn = AppSettings.MusicOn; break;
			case SettingsValues.KeepPuzzlesAssembled: toggle.isOn = AppSettings.KeepPuzzlesAssembled; break;
			default: Debug.LogError("SettingsOnOff: Invalid settingsValue " + settingsValue); break;

		}
		// The listener is added after isOn is set, so loading the stored value doesn't call
		// OnValueChanged or play its sound.
		toggle.onValueChanged.AddListener (OnValueChanged);
	}

	public void OnValueChanged(bool isOn) {
		MyUtils.PlayClip(toggleSound);

		switch (settingsValue) {
			case SettingsValues.Music: 
				AppSettings.MusicOn = isOn;
				MyMusic.MusicOnOff();
				break;
			case SettingsValues.KeepPuzzlesAssembled: 
				AppSettings.KeepPuzzlesAssembled = isOn;
				break;
			default: Debug.LogError("SettingsOnOff: Invalid settingsValue " + settingsValue); break;
		}

	}

}
