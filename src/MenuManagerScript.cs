/*
 * Runs the main menu panels, sharing all state through CentralVariables. Awake rolls over a
 * finished season before Start reads it. Start labels the season, then opens one view: the profile
 * if no captain name is set, otherwise the game-complete dialog, bank or market when their
 * one-shot flags are set, otherwise the level map. Each of the five panel methods shows its own
 * panel and hides the other four.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuManagerScript : MonoBehaviour {

	public GameObject AboutPanel, LevelPanel, MarketplacePanel, BankPanel, ProfilePanel, gameCompleteDialog;
	public PlayerInfoScript playerInfo;
	
	public menuShipScript menuShip;

	public Toggle menuMusicToggle, menuSoundsToggle;
	public Text menuBankTotalCoins, seasonNumber;

	void Awake(){
		// When currentLevel reaches totalLevels, it resets to 0, the season goes up by one, and
		// the completion dialog is flagged for Start.
		if (CentralVariables.currentLevel >= CentralConstants.totalLevels) {
			CentralVariables.currentLevel = 0;
			CentralVariables.currentSeason = CentralVariables.currentSeason + 1;
			CentralVariables.showGameCompleteAtLoad = true;
			CentralVariables.SaveToFile();
		}
	}

	// Use this for initialization
	void Start () {
		setSeason ();
		if (CentralVariables.captainName == null || CentralVariables.captainName.Equals (string.Empty)) {
			showProfile();
		}else if(CentralVariables.showGameCompleteAtLoad){
			// Each one-shot flag is cleared before its view is shown, so the view opens only on
			// this load.
			CentralVariables.showGameCompleteAtLoad = false;
			showGameCompleteDialog();
			playerInfo.updatePlayerInfo();
		}else if (CentralVariables.showBankAtLoad) {
			CentralVariables.showBankAtLoad = false;
			showBank();
		} else if (CentralVariables.showMarketAtLoad) {
			CentralVariables.showMarketAtLoad = false;
			showMarketPlace();
		}else {
			showLevelMenu();
		}
	}

	private void setSeason(){
		// Season 0 hides the label, and seasons 1 and 2 show "Season 2" and "Season 3". Season 3
		// or higher marks the game completed and restarts at level 0.
		if (CentralVariables.currentSeason == 0) {
			seasonNumber.gameObject.SetActive(false);
		} else if (CentralVariables.currentSeason == 1) {
			seasonNumber.text = "Season 2";
		} else if (CentralVariables.currentSeason == 2) {
			seasonNumber.text = "Season 3";
		} else {
			CentralVariables.gameCompleted = true;
			CentralVariables.currentLevel = 0;
			CentralVariables.SaveToFile ();
			showGameCompleteDialog();
			seasonNumber.gameObject.SetActive(false);
		}
	}
	
	public void showLevelMenu(){
		LevelPanel.SetActive (true);
		AboutPanel.SetActive (false);
		MarketplacePanel.SetActive (false);
		BankPanel.SetActive (false);
		ProfilePanel.SetActive (false);
		playerInfo.updatePlayerInfo ();
		menuShip.setShip ();
	}

	public void showAbout(){
		AboutPanel.SetActive (true);
		
		// Sets the toggles from the stored music and sound settings each time About opens.
		if (CentralVariables.playMusic) {
			menuMusicToggle.isOn = true;
		}else if(!CentralVariables.playMusic) {
			menuMusicToggle.isOn = false;
		}
		
		if (CentralVariables.playSounds) {
			menuSoundsToggle.isOn = true;
		}else if(!CentralVariables.playSounds) {
			menuSoundsToggle.isOn = false;
		}
		
		LevelPanel.SetActive (false);
		MarketplacePanel.SetActive (false);
		BankPanel.SetActive (false);
		ProfilePanel.SetActive (false);
	}

	public void showBank(){
		AboutPanel.SetActive (false);
		LevelPanel.SetActive (false);
		MarketplacePanel.SetActive (false);
		BankPanel.SetActive (true);
		menuBankTotalCoins.text = CentralVariables.coinsValue.ToString ();
		ProfilePanel.SetActive (false);
	}

	public void showMarketPlace(){
		AboutPanel.SetActive (false);
		LevelPanel.SetActive (false);
		MarketplacePanel.SetActive (true);
		BankPanel.SetActive (false);
		ProfilePanel.SetActive (false);
	}

	public void showProfile(){
		AboutPanel.SetActive (false);
		LevelPanel.SetActive (false);
		MarketplacePanel.SetActive (false);
		BankPanel.SetActive (false);
		ProfilePanel.SetActive (true);
		ProfilePanel.GetComponent<ProfileManagerScript>().initProfileMenu ();
	}

	private void showGameCompleteDialog(){
		gameCompleteDialog.SetActive (true);
	}

	/// <summary>
	/// Finds the object tagged "GCManager" on every call, so one must exist in the scene.
	/// </summary>
	public void showAchievements() {
		GameObject.FindGameObjectWithTag ("GCManager").GetComponent<GCManager> ().ShowAchivements();
	}

	public void showLeaderBoard(){
		GameObject.FindGameObjectWithTag("GCManager").GetComponent<GCManager> ().ShowLeaderboards();
	}

}
