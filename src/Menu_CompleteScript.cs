/*
 * Fills the completion dialog on Start from CentralVariables. When gameCompleted is set it shows
 * the final text and stays up. Otherwise it shows the message for season 1 or 2 and hides itself
 * after 8 seconds, and any other season hides it at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menu_CompleteScript : MonoBehaviour {

	string text_01 = "Congrats! You've completed season 1! "
		+ "Keep crabbing to climb the leaderboard. "
		+ "Season 2 unlocked." ;
	
	string text_02 = "Congrats! You've completed season 2! "
		+ "Keep crabbing to climb the leaderboard. "
		+ "Season 3 unlocked." ;

	string gameCompletedText = "Congrats! You've completed the seasons! "
				+ "Keep crabbing to climb the leaderboard. "
				+ "More locations coming soon...";

	public Text completedText;

	// Use this for initialization
	void Start () {

		if (CentralVariables.gameCompleted) {
			completedText.text = gameCompletedText;
		} else {
		
			if (CentralVariables.currentSeason == 1) {
				completedText.text = text_01;
			} else if (CentralVariables.currentSeason == 2) {
				completedText.text = text_02;
			} else {
				gameObject.SetActive(false);
			}
			Invoke("hideWithDelay", 8.0f);
		}
	}

	private void hideWithDelay(){
		gameObject.SetActive(false);
	}
}
