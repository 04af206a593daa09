/*
 * Sells hooks in five coin-priced packages, each adding a fixed count to the shared hooksLeft
 * total. Start fills in the price labels once from the constants. buyHooks deducts coins and adds
 * hooks, then resyncs the hook timer and saves. Nothing is marked as owned or selected here, so
 * any package can be bought again and again.
 */
using UnityEngine;
using UnityEngine.UI;

public class HooksPanelScript : MonoBehaviour {
	
	public Text HooksPkg1Coins, HooksPkg2Coins, HooksPkg3Coins, HooksPkg4Coins, HooksPkg5Coins;
	public GameObject outOfCoinsDialog;
	
	public void Start() {
		HooksPkg1Coins.text = CentralConstants.hooks_package_01_coins + " Coins";
		HooksPkg2Coins.text = CentralConstants.hooks_package_02_coins + " Coins";
		HooksPkg3Coins.text = CentralConstants.hooks_package_03_coins + " Coins";
		HooksPkg4Coins.text = CentralConstants.hooks_package_04_coins + " Coins";
		HooksPkg5Coins.text = CentralConstants.hooks_package_05_coins + " Coins";
	}
	
	/// <summary>
	/// Each ID has its own price and hook count. An exact balance still buys: 50 coins against a
	/// price of 50 leaves 0 and adds that package's hooks.
	/// </summary>
	public void buyHooks(int ID) {

		if (ID == 1) {
			if (CentralVariables.coinsValue >= CentralConstants.hooks_package_01_coins) {
				CentralVariables.coinsValue = CentralVariables.coinsValue - CentralConstants.hooks_package_01_coins;
				CentralVariables.hooksLeft = CentralVariables.hooksLeft + CentralConstants.hooks_package_01_hooks;
			} else {
				showOutOfCoinsDialog ();
			}
		} else if (ID == 2) {
			if (CentralVariables.coinsValue >= CentralConstants.hooks_package_02_coins) {
				CentralVariables.coinsValue = CentralVariables.coinsValue - CentralConstants.hooks_package_02_coins;
				CentralVariables.hooksLeft = CentralVariables.hooksLeft + CentralConstants.hooks_package_02_hooks;
			} else {
				showOutOfCoinsDialog ();
			}
		} else if (ID == 3) {
			if (CentralVariables.coinsValue >= CentralConstants.hooks_package_03_coins) {
				CentralVariables.coinsValue = CentralVariables.coinsValue - CentralConstants.hooks_package_03_coins;
				CentralVariables.hooksLeft = CentralVariables.hooksLeft + CentralConstants.hooks_package_03_hooks;
			} else {
				showOutOfCoinsDialog ();
			}
		}  else if (ID == 4) {
			if (CentralVariables.coinsValue >= CentralConstants.hooks_package_04_coins) {
				CentralVariables.coinsValue = CentralVariables.coinsValue - CentralConstants.hooks_package_04_coins;
				CentralVariables.hooksLeft = CentralVariables.hooksLeft + CentralConstants.hooks_package_04_hooks;
			} else {
				showOutOfCoinsDialog ();
			}
		}  else if (ID == 5) {
			if (CentralVariables.coinsValue >= CentralConstants.hooks_package_05_coins) {
				CentralVariables.coinsValue = CentralVariables.coinsValue - CentralConstants.hooks_package_05_coins;
				CentralVariables.hooksLeft = CentralVariables.hooksLeft + CentralConstants.hooks_package_05_hooks;
			} else {
				showOutOfCoinsDialog ();
			}
		}

		// These two calls run after every branch, including a refused purchase or an unknown ID,
		// so the timer sync and the save happen even when nothing changed.
		HookTimerManager.Instance().syncHook ();
		CentralVariables.SaveToFile ();
	}

	public void openBankScreen() {
		GameObject.FindGameObjectWithTag ("MenuManager").GetComponent<MenuManagerScript> ().showBank ();
	}

	void showOutOfCoinsDialog() {
		outOfCoinsDialog.SetActive (true);
		// Invoke finds the method by its name as a string, so renaming hideOutOfCoinsDialog would
		// stop the dialog from closing after four seconds.
		Invoke ("hideOutOfCoinsDialog", 4F);
	}
	
	void hideOutOfCoinsDialog() {
		outOfCoinsDialog.SetActive (false);
	}

}
