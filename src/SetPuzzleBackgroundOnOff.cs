/*
 * Binds a Toggle to AppSettings.ShowHintImage, the setting SetImageHintOnOff also uses. Start
 * shows the stored value before subscribing; each change stores it and plays toggleSound.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetPuzzleBackgroundOnOff : MonoBehaviour {

    Toggle toggle;
    public AudioClip toggleSound;

	void Start () {
        toggle = GetComponent<Toggle>();
        toggle.isOn = AppSettings.ShowHintImage;

        toggle.onValueChanged.AddListener(OnValueChanged);
	}

    public void OnValueChanged(bool isOn) {
        AppSettings.ShowHintImage = isOn;
        MyUtils.PlayClip(toggleSound);
    }
}
