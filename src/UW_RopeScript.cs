/*
 * Rope trigger. When a fish touches it while the game isn't paused, it marks the fish and computes
 * an impact scaled by rope strength, season and level. It passes the impact to the crab controller
 * and pushes the parent rigidbody sideways in the fish's direction.
 */
using UnityEngine;

public class UW_RopeScript : MonoBehaviour {

	float seasonFactor =1f;
	float impactFactor =1f;
	float levelFactor = 2f;
	// Use this for initialization
	void Start () {
		// Rope tiers other than 2 and 3 keep impactFactor 1.
		if(CentralVariables.selectedRope==2){
			impactFactor           = CentralConstants.line_02_strength;
		}else if(CentralVariables.selectedRope==3){
			impactFactor           = CentralConstants.line_03_strength;
		}
		addPostSeasonDefficulty();
	}
	
	void addPostSeasonDefficulty(){
		if(CentralVariables.currentSeason==1){
			seasonFactor = 1.25f;
		}else if(CentralVariables.currentSeason==2){
			seasonFactor = 1.5f;
		}
	}
	
    void OnTriggerEnter2D(Collider2D other)
    {
        UW_FishScript fishScript = other.gameObject.GetComponent<UW_FishScript>();
        if (fishScript != null && !CentralVariables.isGamePause) {
            fishScript.setOutTrue();
            // Example: impactValue 4, impactFactor 1, seasonFactor 1.5, level 3 gives 60 × 2 × 1 ×
            // 1.5 + 3 × 2 = 186.
            float newImpact          = ((60f * ((fishScript.impactValue + 4f) / 4f)) * impactFactor * seasonFactor)+(CentralVariables.currentLevel*levelFactor);
            UW_CrabController crab = GameObject.FindGameObjectWithTag("CrabController").GetComponent<UW_CrabController>();
            crab.addImpact(newImpact);

            if (fishScript.moveRight)
            {
                transform.parent.gameObject.rigidbody.AddForce(new Vector3(newImpact, 0, 0));
            }
            else
            {
                transform.parent.gameObject.rigidbody.AddForce(new Vector3(-newImpact, 0, 0));
            }
        }
    }
}
