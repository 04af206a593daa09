// Stands in for the plugins the game calls: Bloom (an image effect of the engine's standard assets),
// MoPub (the ad network's plugin; ads are not rebuilt and none ever loads), the GooglePlayGames types
// that src/GooglePlayGames/ names, and Android in-app billing.
using System;

// Nothing but enabled.
public class Bloom : UnityEngine.MonoBehaviour {}

public static class MoPubAndroid {
	public static void requestInterstitalAd (string adUnitId) {
		Console.WriteLine ("MoPub: requestInterstitalAd " + adUnitId);
	}

	public static void showInterstitalAd () {
		Console.WriteLine ("MoPub: showInterstitalAd");
	}
}

public static class MoPubAndroidManager {
	public enum INTERSTITIAL_STATES { INTERSTITIAL_STATE_SUCCEEDED, INTERSTITIAL_STATE_TRYING_TO_LOAD, INTERSTITIAL_STATE_FAILED }

	// Nothing loaded; the stand-in never sets SUCCEEDED.
	public static INTERSTITIAL_STATES INTERSTITIAL_AD_STATE = INTERSTITIAL_STATES.INTERSTITIAL_STATE_FAILED;
}

// A purchase for a product id answers succeeded or failed. It answers failed (unpaid); only a test may
// make it answer paid.
public static class AndroidBilling {
	internal static bool answerPaid;

	public static void purchase (string productId, Action<string> succeeded, Action<string> failed) {
		Console.WriteLine ("AndroidBilling.purchase " + productId);
		if (answerPaid) {
			succeeded (productId);
		} else {
			failed (productId);
		}
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer {
	public class Invitation {}

	public class TurnBasedMatch {}
}

namespace GooglePlayGames.BasicApi.SavedGame {
	public interface ISavedGameMetadata {}
}
