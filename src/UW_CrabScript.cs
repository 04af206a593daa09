using UnityEngine;

public class UW_CrabScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Falling crabs remove themselves after three seconds, so they never pile up under the
		// cage.
		Invoke("delayedDestroy", 3f);
	}

	private void
	delayedDestroy(){
		Destroy(gameObject);
	}
}
