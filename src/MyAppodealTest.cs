/*
 * Test-screen buttons that call MyAppodeal and AdMan directly, writing the interstitial-loaded and
 * can-show-rewarded states into two Text fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyAppodealTest : MonoBehaviour {
	public Text isLoadedText;
	public Text canShowRewardedText;

	public void ShowInterstitial()
	{
		MyAppodeal.ShowInterstitial();
	}

	public void IsLoaded()
	{
		isLoadedText.text = "IsLoaded = " + MyAppodeal.IsLoadedInterstitial();
	}

	public void CanShowRewarded()
	{
		canShowRewardedText.text = "Can Show: " + MyAppodeal.CanShowRewardedVideo();
	}

	public void ShowRewarded()
	{
		MyAppodeal.ShowRewardedVideo();
	}

	public void ShowTestScreen()
	{
		AppodealAds.Unity.Api.Appodeal.showTestScreen();
	}

	public void SendPlayPuzzleEvent()
	{
		// Mimics one puzzle cycle. An ad shows only if this completion met both limits and
		// interstitials are enabled.
		AdMan.Notify(AdMan.AdNotification.PuzzleCompleted);
		AdMan.Notify(AdMan.AdNotification.BeforePlayPuzzle);
	}
}
