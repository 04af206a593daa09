using UnityEngine;

/// <summary>
/// The deckhand's throw. Once the throw has played out, the round goes on: under water after a
/// success or a perfect throw, the wrong-throw panel after a miss.
/// </summary>
public class AW_DeckHandScript : MonoBehaviour {

	public float throwTime = 1.5f;

	public void playSuccessAnimation () {
		GetComponent<Animator> ().Play ("success");
		Invoke ("throwLanded", throwTime);
	}

	public void playPerfectAnimation () {
		GetComponent<Animator> ().Play ("perfect");
		Invoke ("throwLanded", throwTime);
	}

	public void playMissedAnimation () {
		GetComponent<Animator> ().Play ("missed");
		Invoke ("throwMissed", throwTime);
	}

	public void setDeckHandIdle () {
		GetComponent<Animator> ().Play ("idle");
	}

	void throwLanded () {
		GameObject.FindGameObjectWithTag ("gameplaySoundManager").GetComponent<GamplaySoundsScript> ().playSuccessSound ();
		GameObject.FindGameObjectWithTag ("GameController").GetComponent<GameplayScript> ().delayAnimateCameraToUnderWater ();
	}

	void throwMissed () {
		GameObject.FindGameObjectWithTag ("gameplaySoundManager").GetComponent<GamplaySoundsScript> ().playFailSound ();
		GameObject.FindGameObjectWithTag ("GameController").GetComponent<GameplayScript> ().showWrongHookPanel ();
	}
}
