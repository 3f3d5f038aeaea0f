/*
 * Keeps a Text label matching rewarded-video availability by choosing the watch-ad or
 * not-available string. It relabels on start, on enable, on a language change and on AdMan's
 * availability event, and unsubscribes when destroyed. The click handler forwards to
 * RewardLevelUnlocker.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardVideoButton : MonoBehaviour {

	public void Start()
	{
		Localize();
		JALMENIA.GoogleDoc.Localization.OnLanguageChanged += Localize;
		// Needs AdMan.Awake to have created the event already, or AddListener hits null.
		AdMan.OnCanShowRewardedVideoChanged.AddListener(Localize);
	}

	public void Localize()	
	{
		Text text = GetComponent<Text>();
		string key = AdMan.CanShowRewardedVideo() ? "WatchAdButton" : "RewardedVideoNotAvailableButton";
		string newValue = MyLang.Get(key);

		Debug.Log("RewardVideoButton: " + key);

		// A missing Text component is tolerated; only the log line runs.
		if (text) {
			text.text = newValue;
		}
	}

	void OnEnable()
	{
		Localize();
	}

	void OnDestroy()
	{
		JALMENIA.GoogleDoc.Localization.OnLanguageChanged -= Localize;
		AdMan.OnCanShowRewardedVideoChanged.RemoveListener(Localize);
	}

	public void PlayRewardVideoAndUnlockLevel()
	{
		RewardLevelUnlocker.PlayRewardVideoAndUnlockLevel();
	}
}
