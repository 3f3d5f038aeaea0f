/*
 * Its Start shows any pending interstitial after interstitialDelay seconds, or at once for 0.05 s
 * or less.
 */
using UnityEngine;

public class ShowInterstitialIfScheduled : MonoBehaviour {

	public float interstitialDelay;

	// Use this for initialization
	void Start () {
		AdMan.ShowInterstitialIfScheduled(interstitialDelay);
	}
}
