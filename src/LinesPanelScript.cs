/*
 * Lets the player pick one of three lines, buying lines two and three with coins on their first
 * pick, and stores the choice in selectedRope. No bonus percentage is set for lines. buyLine
 * settles payment, then selectLineVisually records the selection, tints the tiles, moves the
 * marker, rewrites the labels and saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class LinesPanelScript : MonoBehaviour {

	public Text Line1Coins, Line2Coins, Line3Coins;
	public GameObject selectedImage;
	public GameObject Line01;
	public GameObject Line02;
	public GameObject Line03;
	public GameObject outOfCoinsDialog;

	public void Start() {
		// Set only here, because selectLineVisually refreshes only the labels for lines two and
		// three.
		Line1Coins.text = "Purchased";
		selectLineVisually (CentralVariables.selectedRope);
	}

	/// <summary>
	/// Line one is always free. Lines two and three are charged only while their purchased flag is
	/// false. Other IDs do nothing.
	/// </summary>
	public void buyLine(int ID) {
		if (ID == 1) {
			selectLineVisually (ID);
		} else if (ID == 2) {
			if (CentralVariables.purchasedRope_02) {
				selectLineVisually (ID);
			} else if (CentralVariables.coinsValue >= CentralConstants.line_02_coins) {
				CentralVariables.coinsValue = CentralVariables.coinsValue - CentralConstants.line_02_coins;
				CentralVariables.purchasedRope_02 = true;
				selectLineVisually (ID);
			} else {
				showOutOfCoinsDialog ();
			}
		} else if (ID == 3) {
			if (CentralVariables.purchasedRope_03) {
				selectLineVisually (ID);
			} else if (CentralVariables.coinsValue >= CentralConstants.line_03_coins) {
				CentralVariables.coinsValue = CentralVariables.coinsValue - CentralConstants.line_03_coins;
				CentralVariables.purchasedRope_03 = true;
				selectLineVisually (ID);
			} else {
				showOutOfCoinsDialog ();
			}
		}
	}
	
	void selectLineVisually(int ID) {

		// Stored before any drawing, so the save at the end writes the new choice.
		CentralVariables.selectedRope = ID;

		// All tiles return to white, then only the chosen one is darkened.
		Line01.GetComponent<Image>().color = new Color(1F, 1F, 1F, 1F);
		Line02.GetComponent<Image>().color = new Color(1F, 1F, 1F, 1F);
		Line03.GetComponent<Image>().color = new Color(1F, 1F, 1F, 1F);

		if (ID == 1) {
			Line01.GetComponent<Image>().color = new Color(0.5F, 0.5F, 0.5F, 1F);
			selectedImage.transform.SetParent (Line01.transform);
		} else if (ID == 2) {
			Line02.GetComponent<Image>().color = new Color(0.5F, 0.5F, 0.5F, 1F);
			selectedImage.transform.SetParent (Line02.transform);
		} else if (ID == 3) {
			Line03.GetComponent<Image>().color = new Color(0.5F, 0.5F, 0.5F, 1F);
			selectedImage.transform.SetParent (Line03.transform);
		} 

		// Zeroed after SetParent so the marker sits on its new tile instead of keeping its old
		// world position.
		selectedImage.transform.localPosition = new Vector3 (0F, 0F, 0F);
		if (CentralVariables.purchasedRope_02) {
			Line2Coins.text = "Purchased";
		} else {
			Line2Coins.text = CentralConstants.line_02_coins +" Coins";
		}
		if (CentralVariables.purchasedRope_03) {
			Line3Coins.text = "Purchased";
		} else {
			Line3Coins.text = CentralConstants.line_03_coins +" Coins";
		}

		// Clears any lingering out-of-coins dialog and saves.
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
