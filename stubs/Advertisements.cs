// Stand-in for the two ad networks that the scripts call: Unity Ads (UnityEngine.Advertisements) and
// the AdMob interstitial script (GoogleMobileAdsDemoScript). No ad network is here, so no ad is ever
// ready and nothing is shown.
using UnityEngine;

namespace UnityEngine.Advertisements {

	public static class Advertisement {
		public static bool isInitialized { get; private set; }

		public static void Initialize (string gameId, bool testMode) {
			isInitialized = true;
		}

		public static bool IsReady () {
			return false;
		}

		public static void Show () {
		}
	}
}

public class GoogleMobileAdsDemoScript : MonoBehaviour {

	public void ShowInterstitial () {
	}
}
