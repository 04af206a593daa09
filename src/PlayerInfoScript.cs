/*
 * Shows the captain's name, the chosen boat's name and the matching avatar and ship sprites, all
 * read from CentralVariables. MenuManagerScript calls updatePlayerInfo when the level menu opens
 * or the completion dialog appears.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerInfoScript : MonoBehaviour {

	/// <summary>
	/// Indexed 1 to 6 by CentralVariables.currentPlayerImage.
	/// </summary>
	public Sprite playerSprite_01, playerSprite_02, playerSprite_03, playerSprite_04, playerSprite_05, playerSprite_06;
	public Image playerImage;
	public Text playerName;
	
	public Sprite shipSprite_01, shipSprite_02, shipSprite_03, shipSprite_04, shipSprite_05, shipSprite_06;
	public Image shipImage;
	public Text shipName;

	public void updatePlayerInfo(){
		playerName.text = CentralVariables.captainName;
		shipName.text = CentralConstants.getBoatName (CentralVariables.selectedBoat);
		setPlayerImage ();
		setShipImage ();
	}

	/// <summary>
	/// Only values 1 to 6 pick a sprite, and any other value leaves the previous sprite showing.
	/// </summary>
	private void setPlayerImage(){
		if (CentralVariables.currentPlayerImage == 1) {
			playerImage.sprite = playerSprite_01;
		} else if (CentralVariables.currentPlayerImage == 2) {
			playerImage.sprite = playerSprite_02;
		} else if (CentralVariables.currentPlayerImage == 3) {
			playerImage.sprite = playerSprite_03;
		} else if (CentralVariables.currentPlayerImage == 4) {
			playerImage.sprite = playerSprite_04;
		} else if (CentralVariables.currentPlayerImage == 5) {
			playerImage.sprite = playerSprite_05;
		} else if (CentralVariables.currentPlayerImage == 6) {
			playerImage.sprite = playerSprite_06;
		}
	}

	/// <summary>
	/// Uses the same 1 to 6 mapping as setPlayerImage, here with selectedBoat.
	/// </summary>
	private void setShipImage(){
		if (CentralVariables.selectedBoat == 1) {
			shipImage.sprite = shipSprite_01;
		} else if (CentralVariables.selectedBoat == 2) {
			shipImage.sprite = shipSprite_02;
		} else if (CentralVariables.selectedBoat == 3) {
			shipImage.sprite = shipSprite_03;
		} else if (CentralVariables.selectedBoat == 4) {
			shipImage.sprite = shipSprite_04;
		} else if (CentralVariables.selectedBoat == 5) {
			shipImage.sprite = shipSprite_05;
		} else if (CentralVariables.selectedBoat == 6) {
			shipImage.sprite = shipSprite_06;
		}
	}
}
