/*
 * Lets the player pick one of five pulse guns, buying guns two to five with coins on their first
 * pick, and stores the choice in selectedGun. No bonus percentage is set for guns, and no tiles
 * are tinted. The selection is shown only by moving a marker onto the chosen gun. buyPulseGun
 * settles payment, and selectPulseGunVisually records the choice, rewrites the labels and saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class PulseGunScript : MonoBehaviour {

	public Text PulseGun1Coins, PulseGun2Coins, PulseGun3Coins, PulseGun4Coins, PulseGun5Coins;
	public GameObject selectedImage;
	public GameObject PulseGun01;
	public GameObject PulseGun02;
	public GameObject PulseGun03;
	public GameObject PulseGun04;
	public GameObject PulseGun05;
	public GameObject outOfCoinsDialog;
	
	public void Start() {
		// Only set here, since selectPulseGunVisually refreshes labels two to five.
		PulseGun1Coins.text = "Purchased";
		selectPulseGunVisually (CentralVariables.selectedGun);
	}
	
	/// <summary>
	/// Gun one is free. The others are charged only while their purchased flag is false, so owned
	/// guns are reselected at no cost. IDs outside 1 to 5 do nothing.
	/// </summary>
	public void buyPulseGun(int ID) {
		if (ID == 1) {
			selectPulseGunVisually (ID);
		} else if (ID == 2) {
			if (CentralVariables.purchasedGun_02) {
				selectPulseGunVisually (ID);
			} else if (CentralVariables.coinsValue >= CentralConstants.gun_02_coins) {
				CentralVariables.coinsValue = CentralVariables.coinsValue - CentralConstants.gun_02_coins;
				CentralVariables.purchasedGun_02 = true;
				selectPulseGunVisually (ID);
			} else {
				showOutOfCoinsDialog ();
			}
		} else if (ID == 3) {
			if (CentralVariables.purchasedGun_03) {
				selectPulseGunVisually (ID);
			} else if (CentralVariables.coinsValue >= CentralConstants.gun_03_coins) {
				CentralVariables.coinsValue = CentralVariables.coinsValue - CentralConstants.gun_03_coins;
				CentralVariables.purchasedGun_03 = true;
				selectPulseGunVisually (ID);
			} else {
				showOutOfCoinsDialog ();
			}
		} else if (ID == 4) {
			if (CentralVariables.purchasedGun_04) {
				selectPulseGunVisually (ID);
			} else if (CentralVariables.coinsValue >= CentralConstants.gun_04_coins) {
				CentralVariables.coinsValue = CentralVariables.coinsValue - CentralConstants.gun_04_coins;
				CentralVariables.purchasedGun_04 = true;
				selectPulseGunVisually (ID);
			} else {
				showOutOfCoinsDialog ();
			}
		} else if (ID == 5) {
			if (CentralVariables.purchasedGun_05) {
				selectPulseGunVisually (ID);
			} else if (CentralVariables.coinsValue >= CentralConstants.gun_05_coins) {
				CentralVariables.coinsValue = CentralVariables.coinsValue - CentralConstants.gun_05_coins;
				CentralVariables.purchasedGun_05 = true;
				selectPulseGunVisually (ID);
			} else {
				showOutOfCoinsDialog ();
			}
		}
	}
	
	/// <summary>
	/// Unlike the other panels, this one changes no tile colours. An unmatched ID leaves the marker
	/// under its current parent.
	/// </summary>
	void selectPulseGunVisually(int ID) {
		
		CentralVariables.selectedGun = ID;
		
		if (ID == 1) {
			selectedImage.transform.SetParent (PulseGun01.transform);
		} else if (ID == 2) {
			selectedImage.transform.SetParent (PulseGun02.transform);
		} else if (ID == 3) {
			selectedImage.transform.SetParent (PulseGun03.transform);
		} else if (ID == 4) {
			selectedImage.transform.SetParent (PulseGun04.transform);
		} else if (ID == 5) {
			selectedImage.transform.SetParent (PulseGun05.transform);
		}

		// SetParent keeps world position, so this reset is what centres the marker on the chosen
		// gun.
		selectedImage.transform.localPosition = new Vector3 (0F, 0F, 0F);
		if (CentralVariables.purchasedGun_02) {
			PulseGun2Coins.text = "Purchased";
		} else {
			PulseGun2Coins.text = CentralConstants.gun_02_coins + " Coins";
		}
		if (CentralVariables.purchasedGun_03) {
			PulseGun3Coins.text = "Purchased";
		} else {
			PulseGun3Coins.text = CentralConstants.gun_03_coins + " Coins";
		}
		if (CentralVariables.purchasedGun_04) {
			PulseGun4Coins.text = "Purchased";
		} else {
			PulseGun4Coins.text = CentralConstants.gun_04_coins + " Coins";
		}
		if (CentralVariables.purchasedGun_05) {
			PulseGun5Coins.text = "Purchased";
		} else {
			PulseGun5Coins.text = CentralConstants.gun_05_coins + " Coins";
		}
		
		// Hides any open out-of-coins dialog, then saves the selection, balance and purchase
		// flags.
		hideOutOfCoinsDialog ();
		CentralVariables.SaveToFile ();
	}
	
	public void openBankScreen() {
		GameObject.FindGameObjectWithTag ("MenuManager").GetComponent<MenuManagerScript> ().showBank ();
	}
	
	void showOutOfCoinsDialog() {
		outOfCoinsDialog.SetActive (true);
		// The delayed call is found by method name, so renaming hideOutOfCoinsDialog stops the
		// automatic close.
		Invoke ("hideOutOfCoinsDialog", 4F);
	}
	
	void hideOutOfCoinsDialog() {
		outOfCoinsDialog.SetActive (false);
	}
}
