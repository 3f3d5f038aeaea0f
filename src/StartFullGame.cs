/*
 * On the first load in an app run of a non-full version, opens a popup after openDialogDelay if
 * the full version is reported installed. On later loads, or in the full version, the object
 * deactivates itself.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Events;

public class StartFullGame : MonoBehaviour {
	
	static bool isFirstStart = true;			// only first start trigger work once per game
	public float openDialogDelay = 1.0f;

	void Start () {
		if (!isFirstStart || AppInfo.IsFullVersion) {
			gameObject.SetActive(false);
			return;
		}
		// Cleared before the install check, so the popup is tried at most once per run even when
		// the full version isn't installed.
		isFirstStart = false;
		
		AppInfo fullGameInfo = AppInfo.CurrentAppInfo.fullVersionAppInfo;
		if (fullGameInfo != null) {
			if (fullGameInfo.isAppInstalled) {
				Invoke("OpenDialog", openDialogDelay);
			}
		}

	}
	
	private void OpenDialog() {
		GetComponent<MyPopupOpener>().OpenPopup();
	}

}
