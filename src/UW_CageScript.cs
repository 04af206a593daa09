/*
 * Turns fish hits into forces on the cage. When a fish collider enters the trigger and the game is
 * not paused, the fish is marked out and an impact is computed from its impactValue, scaled by
 * rope and season factors, plus a level term. That value goes to the crab controller and is also
 * applied as a sideways force on the parent rigidbody, in the fish's direction of travel. The
 * class can also add a random sway and detach the cage by removing the parent's joint.
 */
using UnityEngine;

public class UW_CageScript : MonoBehaviour {
	
	float seasonFactor = 1.0f;
	float impactFactor = 1.0f;
	float levelFactor = 2.0f;

	// Use this for initialization
	void Start () {
		
		// Any rope other than 2 or 3 keeps an impactFactor of 1.
		if (CentralVariables.selectedRope == 2){
			impactFactor = CentralConstants.line_02_strength;
		} else if (CentralVariables.selectedRope == 3){
			impactFactor = CentralConstants.line_03_strength;
		}
		
		addPostSeasonDefficulty();
	}
	
	
	private void addPostSeasonDefficulty(){
	
		// Any season other than 1 or 2 keeps a seasonFactor of 1.
		if (CentralVariables.currentSeason == 1){
			seasonFactor = 1.25f;
		} else if (CentralVariables.currentSeason == 2){
			seasonFactor = 1.5f;
		}
		
	}
	
	void OnTriggerEnter2D(Collider2D other) {
			
			UW_FishScript fish = other.gameObject.GetComponent<UW_FishScript>();
			
			if (fish != null && !CentralVariables.isGamePause){
					fish.setOutTrue();
				// For example, impactValue 0 with both factors at 1 on level 3 gives 200 * (2 / 2)
				// * 1 * 1 + 3 * 2 = 206.
				float impactVal = 200 * ((fish.impactValue + 2.0f)/2.0f) * impactFactor * seasonFactor + (CentralVariables.currentLevel*levelFactor);
				// The controller is looked up by tag on every hit, so an object tagged
				// CrabController must exist in the scene.
				GameObject.FindGameObjectWithTag("CrabController").GetComponent<UW_CrabController>().addImpact(impactVal);
				
				// The push goes the same way the fish was moving: right gives +x, otherwise -x.
				if (fish.moveRight){
					transform.parent.gameObject.rigidbody.AddForce(new Vector3(impactVal,0,0));
				} else {
					transform.parent.gameObject.rigidbody.AddForce(new Vector3(-impactVal,0,0));
				}
			}
	}
	
	public void addRandomSway(){
		// The sway always pushes toward +x, with a random force between 500 and 800.
		float impactVal = Random.Range(500.0f,800.0f);
		transform.parent.gameObject.rigidbody.AddForce(new Vector3(impactVal,0,0));
	}
	
	public void detatchCage(){
		// Removing the ConfigurableJoint frees the parent body from whatever the joint held it to.
		Destroy(transform.parent.GetComponent<ConfigurableJoint>());
	}
}
