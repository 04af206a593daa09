using UnityEngine;

/// <summary>
/// Asks the billing plugin for a coin package; a paid one is handed to the bank, which credits it.
/// </summary>
public class StoreManager : SingeltonBase<StoreManager> {

	public void PurchasePackage (string productId) {
		AndroidBilling.purchase (productId, purchaseSucceeded, purchaseFailed);
	}

	void purchaseSucceeded (string productId) {
		(FindObjectOfType (typeof(BankMenuScript)) as BankMenuScript).callbackForAndroidIAB (productId);
	}

	void purchaseFailed (string productId) {
		Debug.Log ("Purchase failed: " + productId);
	}
}
