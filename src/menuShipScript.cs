/*
 * Shows the selected boat's sprite on this object's Image. setShip runs on Start and again
 * whenever MenuManagerScript.showLevelMenu opens the map.
 */
using UnityEngine;
using UnityEngine.UI;

public class menuShipScript : MonoBehaviour {
	
	public Sprite ship_01;
	public Sprite ship_02;
	public Sprite ship_03;
	public Sprite ship_04;
	public Sprite ship_05;
	public Sprite ship_06;

	// Use this for initialization
	void Start () {
		setShip ();
	}
	
	public void setShip (){ 
		Image shipImage = GetComponent<Image> ();
		// A selectedBoat outside 1 to 6 keeps the previous sprite.
		if (CentralVariables.selectedBoat == 1) {
			shipImage.sprite = ship_01;
		} else if (CentralVariables.selectedBoat == 2) {
			shipImage.sprite = ship_02;
		} else if (CentralVariables.selectedBoat == 3) {
			shipImage.sprite = ship_03;
		} else if (CentralVariables.selectedBoat == 4) {
			shipImage.sprite = ship_04;
		} else if (CentralVariables.selectedBoat == 5) {
			shipImage.sprite = ship_05;
		} else if (CentralVariables.selectedBoat == 6) {
			shipImage.sprite = ship_06;
		}
		// Resizes the Image to the sprite's own pixel size, since boats differ, then squashes the
		// height to 90%.
		shipImage.SetNativeSize ();
		transform.localScale = new Vector3(1f, 0.9f, 1f);
	}
}
