// Stand-in for the Appodeal SDK's listener interfaces (AppodealAds.Unity.Common): the calls the stand-in service makes.
namespace AppodealAds.Unity.Common
{
	public interface IInterstitialAdListener
	{
		void onInterstitialLoaded (bool isPrecache);
		void onInterstitialShown ();
		void onInterstitialClosed ();
	}

	public interface IRewardedVideoAdListener
	{
		void onRewardedVideoLoaded (bool isPrecache);
		void onRewardedVideoShown ();
		void onRewardedVideoFinished (double amount, string name);
		void onRewardedVideoClosed (bool finished);
	}
}
