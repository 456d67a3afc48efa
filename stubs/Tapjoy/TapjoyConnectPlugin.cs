// Stand-in for the Tapjoy plug-in's calls (TapjoyConnectPlugin): no Tapjoy service is reachable,
// so it answers as an account with no points. Each call is logged; a points request succeeds
// with 0 points, spending or awarding points fails, no featured app and no earned currency come.
using UnityEngine;

public static class TapjoyConnectPlugin {
	static TapjoyStatus tapPointsStatus = TapjoyStatus.kNone;
	static TapjoyStatus featuredAppStatus = TapjoyStatus.kNone;

	static void Log(string call) { Debug.Log("Tapjoy " + call); }

	public static void RequestTapjoyConnect(string appId, string secretKey) { Log("RequestTapjoyConnect " + appId); }
	public static void SetTransitionEffect(int effect) { Log("SetTransitionEffect " + effect); }
	public static void SetUserDefinedColorWithIntValue(int color) { Log("SetUserDefinedColorWithIntValue " + color); }

	public static void GetTapPoints() {
		Log("GetTapPoints");
		tapPointsStatus = TapjoyStatus.kSuccess;
	}

	// There are no points to spend, and an award is not credited.
	public static void SpendTapPoints(int points) {
		Log("SpendTapPoints " + points);
		tapPointsStatus = TapjoyStatus.kFailure;
	}

	public static void AwardTapPoints(int points) {
		Log("AwardTapPoints " + points);
		tapPointsStatus = TapjoyStatus.kFailure;
	}

	public static int GetTapPointsStatus() { return (int)tapPointsStatus; }
	public static int QueryTapPoints() { return 0; }
	public static int GetEarnedCurrencyStatus() { return (int)TapjoyStatus.kNone; }

	public static void GetFeaturedApp() {
		Log("GetFeaturedApp");
		featuredAppStatus = TapjoyStatus.kFailure;
	}

	public static int GetFeaturedAppStatus() { return (int)featuredAppStatus; }

	public static void GetDisplayAd() { Log("GetDisplayAd"); }
	public static void RefreshDisplayAd() { Log("RefreshDisplayAd"); }
	public static void ShowOffers() { Log("ShowOffers"); }
	public static void ShowFeaturedAppFullScreenAd() { Log("ShowFeaturedAppFullScreenAd"); }
	public static void ShowDefaultEarnedCurrencyAlert() { Log("ShowDefaultEarnedCurrencyAlert"); }
	public static void ShowVirtualGoods() { Log("ShowVirtualGoods"); }
}
