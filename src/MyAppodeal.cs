/*
 * Wraps the Appodeal SDK. CreateInstance adds a GameObject whose Start configures and initializes
 * the SDK once, then registers the object for interstitial and rewarded-video callbacks. Static
 * helpers query or show ads. Most callbacks only log analytics events, while the rewarded load and
 * finish callbacks are passed on to AdMan.Notify.
 */
using UnityEngine;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine.EventSystems;


// appodeal documentation https://docs.appodeal.com/unity/method/
// * tutorial https://docs.appodeal.com/unity/get-started#firstSDK

// Troubleshooting - why ad is not shown
// https://docs.appodeal.com/unity/faq#why-my-ad-is-not-shown


public class MyAppodeal : MonoBehaviour, IInterstitialAdListener, IRewardedVideoAdListener {
	public static MyAppodeal instance = null;

	public static void CreateInstance()
	{			
		// instance is assigned in Start, not here, so a second call in the same frame adds another
		// object. That extra object destroys itself in its Start.
		if (instance == null) {
			GameObject go = new GameObject("MyAppodeal");
			go.AddComponent<MyAppodeal>();
		}
	}

	void Start() {
		if (instance == null) {
			Initialize();
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else {
			Destroy(gameObject);
		}
	}

	void Initialize()
	{
		string appKey = AppInfo.CurrentAppInfo.appodealInfo.AppKey;

		Debug.Log("* MyAppodeal.Initialize, appKey: " + appKey);

		Appodeal.disableNetwork("ogury");
		Appodeal.disableNetwork("yandex");
		Appodeal.disableNetwork("tapjoy");
		Appodeal.disableNetwork("amazon_ads");

		Appodeal.disableNetwork("facebook");
		Appodeal.disableNetwork("mopub");
		Appodeal.disableNetwork("ironsource");



		Appodeal.setLogLevel(Appodeal.LogLevel.Verbose);
		
		Appodeal.disableLocationPermissionCheck();
		Appodeal.disableWriteExternalStoragePermissionCheck();
		
		// Loaded callbacks also fire for precached ads, and onRewardedVideoLoaded reports this
		// through isPrecache.
		Appodeal.setTriggerOnLoadedOnPrecache(Appodeal.INTERSTITIAL | Appodeal.REWARDED_VIDEO, true);
		Appodeal.setChildDirectedTreatment(true);
		Appodeal.muteVideosIfCallsMuted(true);
		
		Appodeal.initialize(appKey, Appodeal.INTERSTITIAL | Appodeal.REWARDED_VIDEO, false);
		
		// The SDK calls back into this object, which is why it is kept across scene loads.
		Appodeal.setInterstitialCallbacks(this);
		Appodeal.setRewardedVideoCallbacks(this);			
	}

	public static bool IsLoadedInterstitial()
	{
		return Appodeal.isLoaded(Appodeal.INTERSTITIAL);
	}

	public static bool ShowInterstitial()
	{
		// Returns false without showing when nothing is loaded, and AdMan then keeps its counters.
		if (Appodeal.isLoaded(Appodeal.INTERSTITIAL)) {
			Appodeal.show(Appodeal.INTERSTITIAL);
			// Reads PuzzleLevels.currentCategory for the log, so a missing category throws here.
			AM.LogEvent("Show Interstitial", "Interstitial Show OK", PuzzleLevels.currentCategory.Name);
			return true;
		}

		AM.LogEvent("Show Interstitial", "Interstitial Not Loaded", PuzzleLevels.currentCategory.Name);
		return false;
	}

	public static bool CanShowRewardedVideo()
	{
		return Appodeal.canShow(Appodeal.REWARDED_VIDEO);
	}

	public static void ShowRewardedVideo()
	{
		Debug.Log("Predicted eCPM for Rewarded Video: " + Appodeal.getPredictedEcpm(Appodeal.REWARDED_VIDEO));
		Debug.Log("Reward currency: " + Appodeal.getRewardParameters().Key + ", amount: " + Appodeal.getRewardParameters().Value);
		// Does nothing when no video can be shown. Callers check CanShowRewardedVideo first.
		if (Appodeal.canShow(Appodeal.REWARDED_VIDEO)) {
			Appodeal.show(Appodeal.REWARDED_VIDEO);
		}
	}

	#region
	public void onRewardedVideoLoaded(bool isPrecache)
	{
		AM.LogEvent("MyAppodeal", "RewardedVideo", "onRewardedVideoLoaded()", "isPrecache: " + isPrecache);
		// Lets AdMan tell button labels that a video may now be available.
		AdMan.Notify(AdMan.AdNotification.RewardedVideoLoaded);
	}

	public void onRewardedVideoFailedToLoad()
	{
		AM.LogEvent("MyAppodeal", "RewardedVideo", "onRewardedVideoFailedToLoad()");
	}

	public void onRewardedVideoShown()
	{
		AM.LogEvent("MyAppodeal", "RewardedVideo", "onRewardedVideoShown()");
	}

	public void onRewardedVideoClosed(bool finished)
	{
		// The reward is handled in onRewardedVideoFinished, not here.
		AM.LogEvent("MyAppodeal", "RewardedVideo", "onRewardedVideoClosed()");
	}

	public void onRewardedVideoFinished(double amount, string name) {
		// Notify runs first: it unlocks the category, reloads LevelMenu and resets the
		// interstitial counters before this log line.
		AdMan.Notify(AdMan.AdNotification.RewardedVideoFinished);

		AM.LogEvent("MyAppodeal", "RewardedVideo", "onRewardedVideoFinished()", "Reward: " + amount + " " + name);
	}

	public void onRewardedVideoExpired()
	{
		AM.LogEvent("MyAppodeal", "RewardedVideo", "onRewardedVideoExpired()");
	}

	public void onRewardedVideoClicked()
	{
		AM.LogEvent("MyAppodeal", "RewardedVideo", "onRewardedVideoClicked()");
	}
	#endregion


	#region
	public void onInterstitialLoaded(bool isPrecache)
	{
		// Interstitial callbacks only log. AdMan resets its counters when ShowInterstitial returns
		// true, not on these events.
		AM.LogEvent("MyAppodeal", "Interstitial", "onInterstitialLoaded()");
	}

	public void onInterstitialFailedToLoad()
	{
		AM.LogEvent("MyAppodeal", "Interstitial", "onInterstitialFailedToLoad()");
	}

	public void onInterstitialShown()
	{
		AM.LogEvent("MyAppodeal", "Interstitial", "onInterstitialShown()");
	}

	public void onInterstitialClosed()
	{
		AM.LogEvent("MyAppodeal", "Interstitial", "onInterstitialClosed()");
	}

	public void onInterstitialClicked()
	{
		AM.LogEvent("MyAppodeal", "Interstitial", "onInterstitialClicked()");
	}

	public void onInterstitialExpired()
	{
		AM.LogEvent("MyAppodeal", "Interstitial", "onInterstitialExpired()");
	}
	#endregion
}
