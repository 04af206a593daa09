using UnityEngine;

public class AW_BouyScript : MonoBehaviour {

	public GameObject fire;

	// The perfect throw sets the buoy on fire.
	public void setBouyOnFire () {
		fire.SetActive (true);
	}
}
