/*
 * Lets the player pick one of four baits, charging coins for baits two to four the first time each
 * is picked, and keeps the shop tiles in step with the shared CentralVariables state. Button
 * handlers call buyBait, which settles payment and the bait bonus percentage and then hands off to
 * selectBait. selectBait records the choice, redraws the tiles and price labels, and saves. Start
 * replays the stored selection so the panel opens showing what was saved, and a refused purchase
 * shows a dialog that hides itself after four seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class BaitsPanelScript : MonoBehaviour {

	public Text Bait1Coins, Bait2Coins, Bait3Coins, Bait4Coins;
	public GameObject selectedImage;
	public GameObject Bait_01;
	public GameObject Bait_02;
	public GameObject Bait_03;
	public GameObject Bait_04;
	public GameObject outOfCoinsDialog;

	public void Start() {
		// Goes through selectBait rather than only drawing, so opening the panel also rewrites
		// every label and saves once.
		selectBait (CentralVariables.selectedBait);
	}

	/// <summary>
	/// Bait one is free and always selectable with no bonus. The others are charged only while
	/// their purchased flag is false, so later picks cost nothing. An ID outside 1 to 4 changes
	/// nothing.
	/// </summary>
	public void buyBait(int ID) {
		if (ID == 1) {
			CentralVariables.baitBonusPercentage = 0;
			selectBait (ID);
		} else if (ID == 2) {
			if (CentralVariables.purchasedBait_02) {
				CentralVariables.baitBonusPercentage = CentralConstants.bait_02_percentage;
				selectBait (ID);
			} else if (CentralVariables.coinsValue >= CentralConstants.bait_02_coins) {
				CentralVariables.coinsValue = CentralVariables.coinsValue - CentralConstants.bait_02_coins;
				CentralVariables.purchasedBait_02 = true;
				CentralVariables.baitBonusPercentage = CentralConstants.bait_02_percentage;
				selectBait (ID);
			} else {
				showOutOfCoinsDialog ();
			}
		} else if (ID == 3) {
			if (CentralVariables.purchasedBait_03) {
				CentralVariables.baitBonusPercentage = CentralConstants.bait_03_percentage;
				selectBait (ID);
			} else if (CentralVariables.coinsValue >= CentralConstants.bait_03_coins) {
				CentralVariables.coinsValue = CentralVariables.coinsValue - CentralConstants.bait_03_coins;
				CentralVariables.purchasedBait_03 = true;
				CentralVariables.baitBonusPercentage = CentralConstants.bait_03_percentage;
				selectBait (ID);
			} else {
				showOutOfCoinsDialog ();
			}
		} else if (ID == 4) {
			if (CentralVariables.purchasedBait_04) {
				CentralVariables.baitBonusPercentage = CentralConstants.bait_04_percentage;
				selectBait (ID);
			} else if (CentralVariables.coinsValue >= CentralConstants.bait_04_coins) {
				CentralVariables.coinsValue = CentralVariables.coinsValue - CentralConstants.bait_04_coins;
				CentralVariables.purchasedBait_04 = true;
				CentralVariables.baitBonusPercentage = CentralConstants.bait_04_percentage;
				selectBait (ID);
			} else {
				showOutOfCoinsDialog ();
			}
		}
	}

	void selectBait(int ID) {

		CentralVariables.selectedBait = ID;

		// Every tile is reset to untinted white first, so only the tile chosen below ends up
		// darkened to half brightness. An unmatched ID leaves all four white.
		Bait_01.GetComponent<Image>().color = new Color(1F, 1F, 1F, 1F);
		Bait_02.GetComponent<Image>().color = new Color(1F, 1F, 1F, 1F);
		Bait_03.GetComponent<Image>().color = new Color(1F, 1F, 1F, 1F);
		Bait_04.GetComponent<Image>().color = new Color(1F, 1F, 1F, 1F);

		if (ID == 1) {
			Bait_01.GetComponent<Image>().color = new Color(0.5F, 0.5F, 0.5F, 1F);
			selectedImage.transform.SetParent (Bait_01.transform);
		} else if (ID == 2) {
			Bait_02.GetComponent<Image>().color = new Color(0.5F, 0.5F, 0.5F, 1F);
			selectedImage.transform.SetParent (Bait_02.transform);
		} else if (ID == 3) {
			Bait_03.GetComponent<Image>().color = new Color(0.5F, 0.5F, 0.5F, 1F);
			selectedImage.transform.SetParent (Bait_03.transform);
		} else if (ID == 4) {
			Bait_04.GetComponent<Image>().color = new Color(0.5F, 0.5F, 0.5F, 1F);
			selectedImage.transform.SetParent (Bait_04.transform);
		}

		// SetParent keeps the marker's world position, so zeroing its local position is what moves
		// it onto the newly chosen tile.
		selectedImage.transform.localPosition = new Vector3 (0F, 0F, 0F);

		Bait1Coins.text = "Purchased";
		if (CentralVariables.purchasedBait_02) {
			Bait2Coins.text = "Purchased";
		} else {
			Bait2Coins.text = CentralConstants.bait_02_coins + " Coins";
		}
		if (CentralVariables.purchasedBait_03) {
			Bait3Coins.text = "Purchased";
		} else {
			Bait3Coins.text = CentralConstants.bait_03_coins + " Coins";
		}
		if (CentralVariables.purchasedBait_04) {
			Bait4Coins.text = "Purchased";
		} else {
			Bait4Coins.text = CentralConstants.bait_04_coins + " Coins";
		}

		// Clears any out-of-coins message left over when a later pick succeeds.
		hideOutOfCoinsDialog ();
		CentralVariables.SaveToFile ();
	}

	public void openBankScreen() {
		GameObject.FindGameObjectWithTag ("MenuManager").GetComponent<MenuManagerScript> ().showBank ();
	}

	void showOutOfCoinsDialog() {
		outOfCoinsDialog.SetActive (true);
		Invoke ("hideOutOfCoinsDialog", 4F);
	}

	void hideOutOfCoinsDialog() {
		outOfCoinsDialog.SetActive (false);
	}
}
