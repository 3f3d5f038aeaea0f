/*
 * Fills panelText once at start with the operating system and the device model on two lines.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugPanel : MonoBehaviour {
    public Text panelText;

    void Start() {
        if (panelText) {
            panelText.text = SystemInfo.operatingSystem + "\n" + MyUtils.GetDeviceModel();
        }
    }



}
