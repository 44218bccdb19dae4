/*
 * Starts Heyzap ads, optionally opens the mediation test suite, and prefetches an interstitial.
 */
using UnityEngine;

public class MIBEVO_Init : MonoBehaviour {

	public bool test_ads;
	void Awake () {
		Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
		if(test_ads)
			Heyzap.HeyzapAds.ShowMediationTestSuite();

		Heyzap.HZInterstitialAd.Fetch();
	}
}
