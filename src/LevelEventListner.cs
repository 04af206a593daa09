/*
 * Drives the level map. Start collects the child objects whose names start with "Level", moves the
 * ship marker to CentralVariables.currentLevel and paints every reached point yellow. It hides the
 * embark hint once the player is past level 0. loadGameplayWithLevelNumber launches only the
 * current level.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LevelEventListner : MonoBehaviour {
	
	public GameObject ship, shipHolder, embarkSprite, embarkText;

	private ArrayList level_Icons = new ArrayList ();

	// Use this for initialization
	void Start () {
		
		RectTransform[] objs = gameObject.GetComponentsInChildren<RectTransform>();
		
		foreach (RectTransform go in objs)
		{
			
			// The list index is treated as the level number, so icons must appear in level order
			// in the hierarchy.
			if (go.name.StartsWith ("Level")) {
				level_Icons.Add (go.gameObject);
			}
		}

		changeShipIconLocation (CentralVariables.currentLevel);

		// For example, currentLevel 3 paints icons 0, 1 and 2, and the totalLevels check stops
		// indexing past the last icon.
		for (int i = 0; i < CentralVariables.currentLevel; i++) {
			if (i < CentralConstants.totalLevels) {
				((GameObject)level_Icons[i]).GetComponent<Image>().sprite = Resources.Load<Sprite>("point-yellow");
			}
		}
		
		if (CentralVariables.currentLevel > 0) {
			embarkSprite.SetActive(false);
			embarkText.SetActive(false);
		}
	}
	
	public void loadGameplayWithLevelNumber(int number){

		// Other levels do nothing when tapped, and the assignment below leaves the value
		// unchanged.
		if (CentralVariables.currentLevel == number) { 
			CentralVariables.currentLevel = number;
			Application.LoadLevel ("LoadingScene");
		}
	}

	public void changeShipIconLocation(int number){ 
		if (number >= 0 && number < CentralConstants.totalLevels) {
			ship.transform.SetParent (((GameObject)level_Icons[number]).transform);
			((GameObject)level_Icons[number]).GetComponent<Image>().sprite = Resources.Load<Sprite>("point-yellow");
			ship.transform.localPosition = new Vector3(0, 20, 0);
			// SetParent keeps world position by default, so the ship stays 20 units above the icon
			// after it moves under shipHolder.
			ship.transform.SetParent (shipHolder.transform);
		} 
		// Paints every level before number yellow, for example indices 2, 1 and 0 for number 3.
		for (int li = number; li >= 0; li--) {
			if (li >= 1) {
				int previousLevelNumber = li - 1;
				((GameObject)level_Icons[previousLevelNumber]).GetComponent<Image>().sprite = Resources.Load<Sprite>("point-yellow");
			}
		}
	}
}
