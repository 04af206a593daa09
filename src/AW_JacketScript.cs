/*
 * Plays the "throw" state on the Animator of its own object.
 */
using UnityEngine;

public class AW_JacketScript : MonoBehaviour {

	public void playAnimation () {
		GetComponent<Animator> ().Play ("throw");
	}
}
