/*
 * Runs the profile panel, where the captain's name, boat and jacket are chosen and saved.
 * initProfileMenu is called from MenuManagerScript.showProfile. For a new player it picks boat 1
 * and jacket 1 and hides the close button, and otherwise it restores the saved choices. Every
 * choice is written to file at once. closeProfileMenu won't leave until a name exists and shows an
 * error for two seconds instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProfileManagerScript : MonoBehaviour {

	//Avatar Jackets Overlays
	public Image avatarOverlay1, avatarOverlay2, avatarOverlay3, avatarOverlay4, avatarOverlay5, avatarOverlay6;
	
	//Jackets Overlays
	public Image jacketOverlay1, jacketOverlay2, jacketOverlay3, jacketOverlay4, jacketOverlay5, jacketOverlay6;
	
	//Boats Overlays
	public Image boatOverlay1, boatOverlay2, boatOverlay3, boatOverlay4, boatOverlay5, boatOverlay6;
	
	public InputField nameField;
	
	public Text boatName;

	public GameObject errorDialog, closeButton;
	
	public void initProfileMenu(){ 

		if (CentralVariables.captainName == null || CentralVariables.captainName.Equals(string.Empty)) {
			closeButton.SetActive(false);
			selectBoat (1);
			selectJacket (1);
		} else {
			closeButton.SetActive(true);
			nameField.text = CentralVariables.captainName;
			selectBoat (CentralVariables.selectedBoat);
			selectJacket (CentralVariables.currentPlayerImage);
		}
	}
	
	/// <summary>
	/// Stores the field exactly as typed, so an empty entry keeps closing blocked.
	/// </summary>
	public void captNameInput(){
		CentralVariables.captainName = nameField.text;
		CentralVariables.SaveToFile ();
	}
	
	public void selectBoat(int boatPosition){ 
		// Stores and saves the value before the switch. For example, 7 is saved as 7 but the
		// default case highlights overlay 1.
		CentralVariables.selectedBoat = boatPosition;
		CentralVariables.SaveToFile ();

		boatName.text = CentralConstants.getBoatName (CentralVariables.selectedBoat);
		
		// All six overlays are cleared first, so exactly one is enabled afterwards.
		boatOverlay1.enabled = false;
		boatOverlay2.enabled = false;
		boatOverlay3.enabled = false;
		boatOverlay4.enabled = false;
		boatOverlay5.enabled = false;
		boatOverlay6.enabled = false;
		
		switch (boatPosition){ 
		case 1:
			boatOverlay1.enabled = true;
			break;
		case 2:
			boatOverlay2.enabled = true;
			break;
		case 3:
			boatOverlay3.enabled = true;
			break;
		case 4:
			boatOverlay4.enabled = true;
			break;
		case 5:
			boatOverlay5.enabled = true;
			break;
		case 6:
			boatOverlay6.enabled = true;
			break;
		default:
			boatOverlay1.enabled = true;
			break;
		}
	}
	
	public void selectJacket(int jacketPosition){ 
		
		// Saved as given, like selectBoat, and later used by PlayerInfoScript to pick the avatar
		// sprite.
		CentralVariables.currentPlayerImage = jacketPosition;
		CentralVariables.SaveToFile ();
		
		jacketOverlay1.enabled = false;
		jacketOverlay2.enabled = false;
		jacketOverlay3.enabled = false;
		jacketOverlay4.enabled = false;
		jacketOverlay5.enabled = false;
		jacketOverlay6.enabled = false;
		
		avatarOverlay1.enabled = false;
		avatarOverlay2.enabled = false;
		avatarOverlay3.enabled = false;
		avatarOverlay4.enabled = false;
		avatarOverlay5.enabled = false;
		avatarOverlay6.enabled = false;
		
		switch (jacketPosition){ 
		case 1:
			jacketOverlay1.enabled = true;
			break;
		case 2:
			jacketOverlay2.enabled = true;
			break;
		case 3:
			jacketOverlay3.enabled = true;
			break;
		case 4:
			jacketOverlay4.enabled = true;
			break;
		case 5:
			jacketOverlay5.enabled = true;
			break;
		case 6:
			jacketOverlay6.enabled = true;
			break;
		default:
			jacketOverlay1.enabled = true;
			break;
		}
		
		// The avatar overlays follow the same index as the jacket overlays, with the same fallback
		// to slot 1.
		switch (jacketPosition){
		case 1:
			avatarOverlay1.enabled = true;
			break;
		case 2:
			avatarOverlay2.enabled = true;
			break;
		case 3:
			avatarOverlay3.enabled = true;
			break;
		case 4:
			avatarOverlay4.enabled = true;
			break;
		case 5:
			avatarOverlay5.enabled = true;
			break;
		case 6:
			avatarOverlay6.enabled = true;
			break;
		default:
			avatarOverlay1.enabled = true;
			break;
		}
	}

	public void closeProfileMenu(){
		if (CentralVariables.captainName == null || CentralVariables.captainName.Equals(string.Empty)) {
			showErrorDialog();
		}else {
			// Finds the menu manager by its "MenuManager" tag and returns to the level map.
			GameObject.FindGameObjectWithTag("MenuManager").GetComponent<MenuManagerScript>().showLevelMenu();
		}
	}

	private void showErrorDialog(){
		errorDialog.SetActive (true);
		Invoke ("hideErrorDialog", 2f);
	}

	private void hideErrorDialog(){
		errorDialog.SetActive (false);
	}
}
