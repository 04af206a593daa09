/*
 * Button handlers for the gameplay HUD: pausing shows the pause panel only when the game isn't
 * already paused and pause isn't blocked, resuming hides it, and the rest switch scenes.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDEventListner : MonoBehaviour {

	public GameObject pausePanel;
	
	public void PauseGame(){
		if (!CentralVariables.isGamePause && !CentralVariables.blockPause) {
			CentralVariables.isGamePause = true;
			pausePanel.SetActive(true);
		}
	}

	public void ResumeGame(){
		CentralVariables.isGamePause = false;
		pausePanel.SetActive(false);
	}
	
	public void MenuButton(){
		Application.LoadLevel("MenuScene");

		// Flips the shared pause flag. This runs after the scene load is requested.
		if(CentralVariables.isGamePause) {
			CentralVariables.isGamePause = false;
		} else {
			CentralVariables.isGamePause = true;
		}
	}

	public void gotoLoadingMenu(){
		Application.LoadLevel("LoadingScene");
	}
	public void openMap() {
		Application.LoadLevel("MenuScene");
	}

}
