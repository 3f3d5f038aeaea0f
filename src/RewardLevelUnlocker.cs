/*
 * The first instance becomes a static singleton that holds the dialog prefabs and the
 * MyPopupOpener on the same object. ShowUnlockLevelDialog picks the reward or the purchase dialog
 * from a remote setting. PlayRewardVideoAndUnlockLevel opens the parental gate, plays the video
 * directly, or shows a not-available message. The static methods use instance and popupOpener, so
 * they need this Start to have run.
 */
using UnityEngine;

public class RewardLevelUnlocker : MonoBehaviour {
	public GameObject rewardDialogPrefab;
	public GameObject purchaseDialogPrefab;
	public GameObject parentalGatePrefab;
	public GameObject messageDialogPrefab;

	/// <summary>
	/// Kept as an int so remote settings can write it, then cast to ShowDialog when read.
	/// </summary>
	public int ShowRewardVideoDialog = (int)ShowDialog.OnlyNewVersions;
	public bool showRevardVideoDialog;
	public bool debugCanShowRewardedVideo;


	private static MyPopupOpener popupOpener;


	void Start()
	{
		if (instance == null) {
			instance = this;
			popupOpener = GetComponent<MyPopupOpener>();
			DontDestroyOnLoad(gameObject);
			RemoteSettings.Updated += RemoteSettingsUpdated;
			// Called once directly so the stored values apply without waiting for the next Updated
			// event.
			RemoteSettingsUpdated();
		}
	}

	void RemoteSettingsUpdated()
	{
		MyRS.UpdateValue("ShowRewardVideoDialog", ref ShowRewardVideoDialog);
	}

	public static bool IsShowRewardVideoDialog()
	{
		// Any value that is not No or Yes behaves like OnlyNewVersions.
		switch ((ShowDialog)instance.ShowRewardVideoDialog) {
			case ShowDialog.No:
				return false;
			case ShowDialog.Yes:
				return true;
			case ShowDialog.OnlyNewVersions:
				return AppVersionHistory.IsUpdateOfOldVersion(50);
			default:
				return AppVersionHistory.IsUpdateOfOldVersion(50);
		}
	}

	public static bool UseParentalGate {
		get {
			return AdMan.ParentalGateRewardedVideo;
		}
	}
	
	public static void ShowUnlockLevelDialog()
	{
		if (IsShowRewardVideoDialog()) {
			// ukaz dialog kde sa pta za povolenie odomknut level pomocou rwarded video
			popupOpener.popupPrefab = instance.rewardDialogPrefab;
		}
		else {
			// rovno ukaz dialog kde ponukaju zakup bez rewarded video
			popupOpener.popupPrefab = instance.purchaseDialogPrefab;
		}
		popupOpener.OpenPopup();
	}

	public static void PlayRewardVideoAndUnlockLevel()
	{
		if (AdMan.CanShowRewardedVideo()) {
			if (UseParentalGate) {
				// Set on the prefab before opening, so the gate targets this object, whose
				// ParentalGateAccept plays the video.
				instance.parentalGatePrefab.GetComponent<ParentalGate>().messageReceiver = instance.gameObject;
				popupOpener.popupPrefab = instance.parentalGatePrefab;
				popupOpener.OpenPopup();
			}
			else {
				instance.ParentalGateAccept();
			}
		}
		else {
			popupOpener.popupPrefab = instance.messageDialogPrefab;
			// Uses the message prefab with localized text when no video can be shown.
			popupOpener.OpenPopup(MyLang.Get("RewardedVideoNotAvailableMessage"), null);
		}
	}

	void ParentalGateAccept()
	{
		AdMan.ShowRewardedVideo();
	}

	private static RewardLevelUnlocker instance = null;
}
