/*
 * Decides when interstitial and rewarded-video ads run. Notify is the entry point. PuzzleCompleted
 * counts puzzles and may set a scheduled flag, and BeforePlayPuzzle (or the
 * ShowInterstitialIfScheduled component) uses up that flag to show an ad. Rewarded-video events
 * refresh listeners, and a finished video unlocks the current category for a time. The counters,
 * the flag and the instance are static, so every copy shares them. Only the first copy registers
 * for remote settings and starts the ad SDK 15 seconds after Awake.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class AdMan : MonoBehaviour {
	public enum AdNotification { MainMenu, LevelMenu, BeforePlayPuzzle, PuzzleCompleted, RewardedVideoLoaded, RewardedVideoClosed, RewardedVideoFinished }

	/// <summary>
	/// Interstitials start once the run-day count reaches this value, and a value of 0 or less
	/// turns them off entirely. When remote settings change it, InitMyAppodeal also runs.
	/// </summary>
	public int FirstInterstitialRunday = 3;
	/// <summary>
	/// Converted to seconds when used: 1140 minutes times 60 gives 68400 seconds of temporary
	/// unlock.
	/// </summary>
	public int RewardVideoUnlockMinutes = 1140;

	/// <summary>
	/// Both limits must be met before an interstitial is scheduled. If PuzzlesBetweenInterstitials
	/// is 0 or less, none is ever scheduled.
	/// </summary>
	public int PuzzlesBetweenInterstitials;
	public int SecondsBetweenInterstitials;

	/// <summary>
	/// Stays null until the first AdMan Awake runs, so AddListener or Invoke before then hits a
	/// null reference.
	/// </summary>
	public static UnityEvent OnCanShowRewardedVideoChanged;

	void Awake()
	{
		// Only the first copy becomes the shared instance. Later copies skip every setup step
		// here.
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad(gameObject);
			RemoteSettings.Updated += RemoteSettingsUpdated;
			OnCanShowRewardedVideoChanged = new UnityEvent();

			// InitMyAppodeal checks again for an existing SDK instance, so an earlier call from
			// remote settings does not create a second one.
			Invoke("InitMyAppodeal", 15);
		}
	}

	void Start()
	{
		// Counting from launch means the first interstitial also waits
		// SecondsBetweenInterstitials. A later copy keeps the shared counters.
		if (instance == this) {
			ResetInterstitalCounters();
		}
	}

	void RemoteSettingsUpdated()
	{
		// The bool that UpdateValue returns is ignored for plain values and used below to decide
		// whether to run follow-up actions.
		MyRS.UpdateValue("PuzzlesBetweenInterstitials", ref PuzzlesBetweenInterstitials);
		MyRS.UpdateValue("SecondsBetweenInterstitials", ref SecondsBetweenInterstitials);
		MyRS.UpdateValue("RewardVideoUnlockMinutes", ref RewardVideoUnlockMinutes);

		MyRS.UpdateValue("ParentalGateRewardedVideo", ref ParentalGateRewardedVideo);
		MyRS.UpdateValue("ParentalGatePurchase", ref ParentalGatePurchase);
		MyRS.UpdateValue("ParentalGateLink", ref ParentalGateLink);

		int keepPuzzles = 0;
		if (MyRS.UpdateValue("KeepPuzzlesAssembled", ref keepPuzzles)) {
			AppSettings.SetDefault_KeepPuzzlesAssembled(keepPuzzles);
		}

		// InitMyAppodeal does nothing if the SDK object already exists or every category has been
		// bought.
		if (MyRS.UpdateValue("FirstInterstitialRunday", ref FirstInterstitialRunday)) {
			InitMyAppodeal();
		}
	}


	bool IsInterstitialEnabled()
	{
		// Example: with FirstInterstitialRunday 3 and a run-day count of 2, the test 2 < 3 is
		// true, so the result is false and no ad shows. On day 3 the ad is allowed. Buying any one
		// category turns interstitials off, while InitMyAppodeal still loads the SDK until all
		// categories are bought.
		return !PuzzleLevels.IsAnyCategoryPurchased() && 			// nezobrazuj interstitial ak ma zakupeny plnu verziu 
		  FirstInterstitialRunday > 0 && 			// ak je hodnota <= 0 tak nezobrazuj interstitialy v dobe aktivneho testovania (nastavuje admin)
		  !(DaysFromInstall.GetRunDayCount() < FirstInterstitialRunday);			// od dna testovania zobrazuj interstitial 
	}

	void InitMyAppodeal()
	{
		if (MyAppodeal.instance == null && !PuzzleLevels.IsAllCategoriesPurchased()) {
			Debug.Log("* AdMan.InitMyAppodeal()");
			MyAppodeal.CreateInstance();
		}
	}

	public static void Notify(AdNotification adNotification)
	{
		Debug.Log("* AdMan Notify: " + adNotification);

		// Exceptions from the handlers, such as a missing instance or current category, are logged
		// as an analytics event instead of reaching the SDK callback that called Notify.
		try {
			switch (adNotification) {
				case AdNotification.BeforePlayPuzzle:
					ShowInterstitialIfScheduled();
					break;

				case AdNotification.PuzzleCompleted:
					// The count is raised before the check, so with PuzzlesBetweenInterstitials 2
					// the second completed puzzle can schedule an ad.
					puzzlesPlayed++;
					ScheduleInterstitialIfEnaughCardsPlayed();
					break;

				case AdNotification.RewardedVideoFinished:
					OnCanShowRewardedVideoChanged.Invoke();
					UnlockCurrentCategoryTemporary();
					// Restarting the counters after a rewarded video keeps an interstitial from
					// following it right away.
					instance.ResetInterstitalCounters();
					AM.LogEvent("Rewarded Video Finished", PuzzleLevels.currentCategory.Name, "Parental Gate: " + RewardLevelUnlocker.UseParentalGate);
					break;

				case AdNotification.RewardedVideoLoaded:
				case AdNotification.RewardedVideoClosed:
					OnCanShowRewardedVideoChanged.Invoke();
					break;

				default:
					break;
			}
		}
		catch (Exception e) {
			AM.LogEvent("Errors", "AdMan.Notify(): " + adNotification, e.Message);
		}
	}

	public static void UnlockCurrentCategoryTemporary()
	{
		// Reads the instance's minutes, so it throws if no AdMan exists. When reached through
		// Notify, that error is caught and logged.
		PuzzleLevels.currentCategory.UnlockTemporary(instance.RewardVideoUnlockMinutes * 60);
		SceneLoader.LoadScene(SceneLoader.Scenes.LevelMenu);
	}

	public static bool CanShowRewardedVideo()
	{
		return MyAppodeal.CanShowRewardedVideo();
	}

	public static void ShowRewardedVideo()
	{
		MyAppodeal.ShowRewardedVideo();
	}

	public static void ScheduleInterstitialIfEnaughCardsPlayed()
	{
		if (instance) {
			// Example: with SecondsBetweenInterstitials 120 and the last reset at 30 s, a
			// completion at 140 s gives 110, which fails the test. The puzzle count is kept, so
			// the next completion checks again.
			bool enaughTimePassed = Time.realtimeSinceStartup - lastInterstitialPlayTime > instance.SecondsBetweenInterstitials;
			if (enaughTimePassed && instance.PuzzlesBetweenInterstitials > 0 && puzzlesPlayed >= instance.PuzzlesBetweenInterstitials) {
				ScheduleInterstitial();
			}
		}
	}

	public static void ScheduleInterstitial()
	{
		Debug.Log("* AdMan.ScheduleInterstitial()");
		// Only raises the flag. The ad itself waits for BeforePlayPuzzle or the
		// ShowInterstitialIfScheduled component.
		interstitialScheduled = true;
	}

	public static void ShowInterstitialIfScheduled(float delay = 0)
	{
		Debug.Log("* AdMan.ShowInterstitialIfScheduled() - " + interstitialScheduled);
		if (instance && interstitialScheduled) {
			// The flag is cleared before showing, so a repeat call shows nothing even if the ad
			// turns out not to be loaded.
			interstitialScheduled = false;
			// Invoke goes by method name, so renaming _showInterstitial would break the delayed
			// path. Delays of 0.05 s or less run at once.
			if (delay > 0.05f)
				instance.Invoke("_showInterstitial", delay);
			else
				instance._showInterstitial();
		}
	}

	void _showInterstitial()
	{
		// If the SDK has no loaded ad, the counters are kept, so the next completed puzzle can
		// schedule again right away. When ads are disabled, the counters reset and the wait starts
		// over.
		if (IsInterstitialEnabled()) {
			Debug.Log("* AdMan -> ShowInterstitial");
			if (MyAppodeal.ShowInterstitial()) {
				ResetInterstitalCounters();
			}
		}
		else {
			Debug.Log("* AdMan -> NO ShowInterstitial, RD:" + DaysFromInstall.GetRunDayCount() + "/" + FirstInterstitialRunday);
			ResetInterstitalCounters();
		}
	}

	void ResetInterstitalCounters()
	{
		puzzlesPlayed = 0;
		// The time since startup is used, so the interval keeps running while the game is paused
		// or time-scaled.
		lastInterstitialPlayTime = Time.realtimeSinceStartup;
	}

	#region Inspector
	[Space(30)]
	public static bool ParentalGateRewardedVideo = true;
	public static bool ParentalGatePurchase = true;
	public static bool ParentalGateLink = true;
	#endregion

	#region Statics - disable saving statics between play mode
	private static AdMan instance = null;
	
	private static bool interstitialScheduled;
	private static int puzzlesPlayed;
	private static float lastInterstitialPlayTime;
	#endregion
}
