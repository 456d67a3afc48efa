// Stand-in for the App Store purchase bridge (IW_Purchase, IW_ITEM): no store is reachable here.
// Each call is logged and answered at once: Init succeeds, and a purchase comes back unpaid.
// Only a test may set answerPaid to have purchases come back paid.
using UnityEngine;

public enum IW_ITEM {
	BUY_100,
	BUY_400,
	BUY_900,
	BUY_2000
}

public static class IW_Purchase {
	public delegate void DeferredResultDelegate(bool result);

	// Set by tests only; nothing in the game or the host sets it.
	public static bool answerPaid;

	// The answer returned is whether the request was taken.
	public static bool Init(DeferredResultDelegate callback) {
		Debug.Log("IW_Purchase: init");
		callback(true);
		return true;
	}

	public static bool BuyItem(IW_ITEM item, DeferredResultDelegate callback) {
		bool paid = answerPaid;
		Debug.Log("IW_Purchase: " + item + (paid ? " paid" : " not paid"));
		callback(paid);
		return true;
	}
}
