// Stand-ins for the ad service (ConsoliAds and its utility class, under both of its names), the
// billing service (in-app purchases; every purchase is answered unpaid) and the sign-in service
// (GoogleGameCenter). Each call only logs what was asked; a rewarded video raises its completed
// event, as a watched video would.
using System;
using UnityEngine;

public class ConsoliAds {
	public const int INTERTITAL = 0;
	public static ConsoliAds Instance = new ConsoliAds();
	public static event Action onRewardedVideoAdCompletedEvent;

	public string RateUsURL () {
		return "market://details?id=" + Application.productName;
	}

	public void RewardedVideoStarted () {
		Debug.Log("ConsoliAds RewardedVideoStarted");
	}

	internal static void RewardedVideoCompleted () {
		if (onRewardedVideoAdCompletedEvent != null) {
			onRewardedVideoAdCompletedEvent();
		}
	}
}

public class ConsoliPELDERIXUtills {
	static void Log (string call) {
		Debug.Log("ConsoliAds " + call);
	}

	public static void showBanner () {
		Log("showBanner");
	}

	public static void hideBanner () {
		Log("hideBanner");
	}

	public static void showAd (int sceneIndex) {
		Log("showAd " + sceneIndex);
	}

	public static void showExitAd () {
		Log("showExitAd");
	}

	public static void showRewardedVideo () {
		Log("showRewardedVideo");
		ConsoliAds.RewardedVideoCompleted();
	}

	public static void showPanelView (int sceneIndex) {
		Log("showPanelView " + sceneIndex);
	}

	public static void logScreen (string screenName) {
		Log("logScreen " + screenName);
	}

	public static void sendFeedbackEmail () {
		Log("sendFeedbackEmail");
	}

	public static void openRateApp () {
		Log("openRateApp");
	}
}

public class ConsoliGSSUtills : ConsoliPELDERIXUtills {
}

public interface IGSSInAppPurchases {
	void PurchaseSuccessful (string sku);
	void PurchaseFailed (string sku);
}

public class PELDERIXInAppPurchases {
	public static void PurchaseItem (string sku, IGSSInAppPurchases listener) {
		Debug.Log("PurchaseItem " + sku + ": unpaid");
		listener.PurchaseFailed(sku);
	}
}

public class GSSInAppPurchases : PELDERIXInAppPurchases {
}

public static class GoogleGameCenter {
	public static void showAcievements () {
		Debug.Log("GoogleGameCenter showAcievements");
	}

	public static void showLeaderboard (string leaderboardId) {
		Debug.Log("GoogleGameCenter showLeaderboard " + leaderboardId);
	}
}
