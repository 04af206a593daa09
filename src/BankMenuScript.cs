/*
 * Starts store purchases for five coin packages and credits coins when a package id is passed to
 * callbackForAndroidIAB. The buy methods only hand a package id to StoreManager. The balance
 * changes only in the callback, which adds the matching coin amount, refreshes the bank label and
 * saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class BankMenuScript : MonoBehaviour {

	public Text bankTotalCoins;
	public AudioClip purchaseSuccessSound;
	public AudioSource mainSoundSource;

	public void buy_20_coins() {
		callForAndroidIAB (CentralConstants.IAB_package_01_id);
	}

	public void buy_70_coins() {
		callForAndroidIAB (CentralConstants.IAB_package_02_id);
	}

	public void buy_250_coins() {
		callForAndroidIAB (CentralConstants.IAB_package_03_id);
	}

	public void buy_900_coins() {
		callForAndroidIAB (CentralConstants.IAB_package_04_id);
	}

	public void buy_3300_coins() {
		callForAndroidIAB (CentralConstants.IAB_package_05_id);
	}

	public void callForAndroidIAB(string package) {
		StoreManager.Instance.PurchasePackage (package);
	}


	/// <summary>
	/// Ids are compared in order and at most one branch adds coins. An id that matches none still
	/// refreshes the label and saves, with the balance unchanged.
	/// </summary>
	public void callbackForAndroidIAB (string package)
	{
		if (package.Equals (CentralConstants.IAB_package_01_id)) {
			//20 coins
			CentralVariables.coinsValue = CentralVariables.coinsValue + CentralConstants.IAP_package_01_coins;
		} else
		if (package.Equals (CentralConstants.IAB_package_02_id)) {
			//70 coins
			CentralVariables.coinsValue = CentralVariables.coinsValue + CentralConstants.IAP_package_02_coins;
		} else
		if (package.Equals (CentralConstants.IAB_package_03_id)) {
			//250 coins
			CentralVariables.coinsValue = CentralVariables.coinsValue + CentralConstants.IAP_package_03_coins;
		} else
		if (package.Equals (CentralConstants.IAB_package_04_id)) {
			CentralVariables.coinsValue = CentralVariables.coinsValue + CentralConstants.IAP_package_04_coins;
		} else
		if (package.Equals (CentralConstants.IAB_package_05_id)) {
			CentralVariables.coinsValue = CentralVariables.coinsValue + CentralConstants.IAP_package_05_coins;
		}
		// Concatenating with an empty string turns the number into its display text.
		bankTotalCoins.text = CentralVariables.coinsValue + "";
		CentralVariables.SaveToFile ();
	}
}
