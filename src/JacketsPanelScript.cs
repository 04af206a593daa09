/*
 * Lets the player pick one of five jackets, charging coins for jackets two to five on their first
 * pick, and sets the jacket bonus percentage that goes with the choice. buyJacket decides between
 * a free reselect, a purchase and the out-of-coins dialog. Every successful path ends in
 * selectJacket, which stores the selection, tints the tiles, moves the marker, rewrites the price
 * labels and saves. Start replays the saved selection through the same method, so the panel and
 * the file agree as soon as it opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class JacketsPanelScript : MonoBehaviour {

	public Text Jacket1Coins, Jacket2Coins, Jacket3Coins, Jacket4Coins, Jacket5Coins;
	public GameObject selectedImage;
	public GameObject Jacket_01;
	public GameObject Jacket_02;
	public GameObject Jacket_03;
	public GameObject Jacket_04;
	public GameObject Jacket_05;
	public GameObject outOfCoinsDialog;
	
	public void Start() {
		// Uses the stored jacket ID so the tiles reflect the last saved choice. This also rewrites
		// the labels and saves once.
		selectJacket (CentralVariables.selectedJacket);
	}
	
	/// <summary>
	/// Jacket one is free and resets the bonus to 0. For the others, ownership is checked before
	/// the balance, so an owned jacket is never charged twice. An ID outside 1 to 5 does nothing.
	/// </summary>
	public void buyJacket(int ID) {
		if (ID == 1) {
			CentralVariables.jacketBonusPercentage = 0;
			selectJacket (ID);
		} else if (ID == 2) {
			if (CentralVariables.purchasedJacket_02) {
				CentralVariables.jacketBonusPercentage = CentralConstants.jacket_02_percentage;
				selectJacket (ID);
			} else if (CentralVariables.coinsValue >= CentralConstants.jacket_02_coins) {
				// Balance, flag and bonus are all set before selectJacket runs, so its redrawn
				// label already reads Purchased and its save writes the new state. For example,
				// 500 coins minus a price of 200 saves 300.
				CentralVariables.coinsValue = CentralVariables.coinsValue - CentralConstants.jacket_02_coins;
				CentralVariables.purchasedJacket_02 = true;
				CentralVariables.jacketBonusPercentage = CentralConstants.jacket_02_percentage;
				selectJacket (ID);
			} else {
				showOutOfCoinsDialog ();
			}
		} else if (ID == 3) {
			if (CentralVariables.purchasedJacket_03) {
				CentralVariables.jacketBonusPercentage = CentralConstants.jacket_03_percentage;
				selectJacket (ID);
			} else if (CentralVariables.coinsValue >= CentralConstants.jacket_03_coins) {
				CentralVariables.coinsValue = CentralVariables.coinsValue - CentralConstants.jacket_03_coins;
				CentralVariables.purchasedJacket_03 = true;
				CentralVariables.jacketBonusPercentage = CentralConstants.jacket_03_percentage;
				selectJacket (ID);
			} else {
				showOutOfCoinsDialog ();
			}
		} else if (ID == 4) {
			if (CentralVariables.purchasedJacket_04) {
				CentralVariables.jacketBonusPercentage = CentralConstants.jacket_04_percentage;
				selectJacket (ID);
			} else if (CentralVariables.coinsValue >= CentralConstants.jacket_04_coins) {
				CentralVariables.coinsValue = CentralVariables.coinsValue - CentralConstants.jacket_04_coins;
				CentralVariables.purchasedJacket_04 = true;
				CentralVariables.jacketBonusPercentage = CentralConstants.jacket_04_percentage;
				selectJacket (ID);
			} else {
				showOutOfCoinsDialog ();
			}
		} else if (ID == 5) {
			if (CentralVariables.purchasedJacket_05) {
				CentralVariables.jacketBonusPercentage = CentralConstants.jacket_05_percentage;
				selectJacket (ID);
			} else if (CentralVariables.coinsValue >= CentralConstants.jacket_05_coins) {
				CentralVariables.coinsValue = CentralVariables.coinsValue - CentralConstants.jacket_05_coins;
				CentralVariables.purchasedJacket_05 = true;
				CentralVariables.jacketBonusPercentage = CentralConstants.jacket_05_percentage;
				selectJacket (ID);
			} else {
				showOutOfCoinsDialog ();
			}
		}
	}
	
	/// <summary>
	/// Writes selectedJacket without checking ownership, so callers must do the purchase check
	/// first. Start relies on the saved value already being a valid choice.
	/// </summary>
	void selectJacket(int ID) {
		
		CentralVariables.selectedJacket = ID;
		
		// Resetting all five tiles to white first means that only the chosen tile is darkened to
		// half brightness afterwards. An ID with no match leaves every tile white.
		Jacket_01.GetComponent<Image>().color = new Color(1F, 1F, 1F, 1F);
		Jacket_02.GetComponent<Image>().color = new Color(1F, 1F, 1F, 1F);
		Jacket_03.GetComponent<Image>().color = new Color(1F, 1F, 1F, 1F);
		Jacket_04.GetComponent<Image>().color = new Color(1F, 1F, 1F, 1F);
		Jacket_05.GetComponent<Image>().color = new Color(1F, 1F, 1F, 1F);
		
		if (ID == 1) {
			Jacket_01.GetComponent<Image>().color = new Color(0.5F, 0.5F, 0.5F, 1F);
			selectedImage.transform.SetParent (Jacket_01.transform);
		} else if (ID == 2) {
			Jacket_02.GetComponent<Image>().color = new Color(0.5F, 0.5F, 0.5F, 1F);
			selectedImage.transform.SetParent (Jacket_02.transform);
		} else if (ID == 3) {
			Jacket_03.GetComponent<Image>().color = new Color(0.5F, 0.5F, 0.5F, 1F);
			selectedImage.transform.SetParent (Jacket_03.transform);
		} else if (ID == 4) {
			Jacket_04.GetComponent<Image>().color = new Color(0.5F, 0.5F, 0.5F, 1F);
			selectedImage.transform.SetParent (Jacket_04.transform);
		} else if (ID == 5) {
			Jacket_05.GetComponent<Image>().color = new Color(0.5F, 0.5F, 0.5F, 1F);
			selectedImage.transform.SetParent (Jacket_05.transform);
		}
		
		// SetParent keeps the marker where it was in world space, so its local position is zeroed
		// to put it onto the chosen tile.
		selectedImage.transform.localPosition = new Vector3 (0F, 0F, 0F);
		// Jacket one always reads Purchased. The others show their price, such as "200 Coins",
		// until their purchased flag is set.
		Jacket1Coins.text = "Purchased";
		if (CentralVariables.purchasedJacket_02) {
			Jacket2Coins.text = "Purchased";
		} else {
			Jacket2Coins.text = CentralConstants.jacket_02_coins +" Coins";
		}
		if (CentralVariables.purchasedJacket_03) {
			Jacket3Coins.text = "Purchased";
		} else {
			Jacket3Coins.text = CentralConstants.jacket_03_coins +" Coins";
		}
		if (CentralVariables.purchasedJacket_04) {
			Jacket4Coins.text = "Purchased";
		} else {
			Jacket4Coins.text = CentralConstants.jacket_04_coins +" Coins";
		}
		if (CentralVariables.purchasedJacket_05) {
			Jacket5Coins.text = "Purchased";
		} else {
			Jacket5Coins.text = CentralConstants.jacket_05_coins +" Coins";
		}
		
		// Hiding here clears a dialog left open by an earlier refused purchase, then the whole
		// state is saved.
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
	
	/// <summary>
	/// Also reached by name through Invoke four seconds after the dialog is shown. If the dialog is
	/// already hidden, the call has no further effect.
	/// </summary>
	void hideOutOfCoinsDialog() {
		outOfCoinsDialog.SetActive (false);
	}
}
