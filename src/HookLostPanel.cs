/*
 * Reloads the play scene three seconds after this panel starts.
 */
using UnityEngine;

public class HookLostPanel : MonoBehaviour {

	void Start () {
		Invoke("delayedRestart", 3.0f);
	}
	
	void delayedRestart(){
		Application.LoadLevel("PlayScene");
	}

}
