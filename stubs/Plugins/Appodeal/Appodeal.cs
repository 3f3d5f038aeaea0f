// Stand-in for the Appodeal SDK (AppodealAds.Unity.Api.Appodeal): no ad network. initialize caches one ad of each type asked
// for, as with precache on, and a shown ad is at once replaced; show prints "ad <type>" on the player's output.
using System.Collections.Generic;
using UnityEngine;
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Api
{
	public class Appodeal
	{
		public const int INTERSTITIAL = 3;
		public const int REWARDED_VIDEO = 128;

		public enum LogLevel
		{
			Verbose
		}

		const string REWARD_CURRENCY = "coins";
		const double REWARD_AMOUNT = 1;

		static int loadedTypes;
		static IInterstitialAdListener interstitialListener;
		static IRewardedVideoAdListener rewardedVideoListener;

		public static void disableNetwork (string network)
		{
		}

		public static void setLogLevel (LogLevel logLevel)
		{
		}

		public static void disableLocationPermissionCheck ()
		{
		}

		public static void disableWriteExternalStoragePermissionCheck ()
		{
		}

		public static void setTriggerOnLoadedOnPrecache (int adTypes, bool onLoadedTriggerBoth)
		{
		}

		public static void setChildDirectedTreatment (bool value)
		{
		}

		public static void muteVideosIfCallsMuted (bool value)
		{
		}

		public static void initialize (string appKey, int adTypes, bool hasConsent)
		{
			Debug.Log ("Appodeal stand-in: initialize " + appKey);
			Cache (adTypes & INTERSTITIAL);
			Cache (adTypes & REWARDED_VIDEO);
		}

		public static void setInterstitialCallbacks (IInterstitialAdListener listener)
		{
			interstitialListener = listener;
			TellLoaded (INTERSTITIAL);
		}

		public static void setRewardedVideoCallbacks (IRewardedVideoAdListener listener)
		{
			rewardedVideoListener = listener;
			TellLoaded (REWARDED_VIDEO);
		}

		public static bool isLoaded (int adType)
		{
			return (loadedTypes & adType) == adType;
		}

		public static bool canShow (int adType)
		{
			return isLoaded (adType);
		}

		/// <summary>
		/// A loaded ad is shown at once and used up: shown, then for a rewarded video finished, then closed;
		/// then the next one of its type is cached.
		/// </summary>
		public static bool show (int adType)
		{
			if (!isLoaded (adType))
			{
				return false;
			}
			loadedTypes &= ~adType;
			if (adType == REWARDED_VIDEO)
			{
				UnityHost.Output ("ad rewarded video");
				if (rewardedVideoListener != null)
				{
					rewardedVideoListener.onRewardedVideoShown ();
					rewardedVideoListener.onRewardedVideoFinished (REWARD_AMOUNT, REWARD_CURRENCY);
					rewardedVideoListener.onRewardedVideoClosed (true);
				}
			}
			else
			{
				UnityHost.Output ("ad interstitial");
				if (interstitialListener != null)
				{
					interstitialListener.onInterstitialShown ();
					interstitialListener.onInterstitialClosed ();
				}
			}
			Cache (adType);
			return true;
		}

		public static double getPredictedEcpm (int adType)
		{
			return 0;
		}

		public static KeyValuePair<string, double> getRewardParameters ()
		{
			return new KeyValuePair<string, double> (REWARD_CURRENCY, REWARD_AMOUNT);
		}

		public static void showTestScreen ()
		{
			Debug.Log ("Appodeal stand-in: no test screen");
		}

		/// <summary>
		/// Caches an ad of adType (INTERSTITIAL, REWARDED_VIDEO or 0 for none) and tells its listener, if one is set.
		/// </summary>
		static void Cache (int adType)
		{
			loadedTypes |= adType;
			TellLoaded (adType);
		}

		static void TellLoaded (int adType)
		{
			if (!isLoaded (adType))
			{
				return;
			}
			if (adType == REWARDED_VIDEO)
			{
				if (rewardedVideoListener != null)
				{
					rewardedVideoListener.onRewardedVideoLoaded (true);
				}
			}
			else if (adType == INTERSTITIAL && interstitialListener != null)
			{
				interstitialListener.onInterstitialLoaded (true);
			}
		}
	}
}
