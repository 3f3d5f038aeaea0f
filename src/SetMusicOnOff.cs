/*
 * Binds a Toggle to AppSettings.MusicOn. Start shows the stored value before subscribing; each
 * later change stores it, plays toggleSound and calls MyMusic.MusicOnOff.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetMusicOnOff : MonoBehaviour {

    Toggle toggle;
    public AudioClip toggleSound;

	void Start () {
        toggle = GetComponent<Toggle>();
        toggle.isOn = AppSettings.MusicOn;

        toggle.onValueChanged.AddListener(OnValueChanged);
	}

    public void OnValueChanged(bool isOn) {
        AppSettings.MusicOn = isOn;
        MyUtils.PlayClip(toggleSound);
        MyMusic.MusicOnOff();
    }
}
