/*
 * A tap pulse whose color and trigger radius depend on the selected gun, and which counts as one
 * hit on each fish it touches.
 */
using UnityEngine;

public class UW_PulseScript : MonoBehaviour {

	// Use this for initialization
	void	Start () {
		setPulseColor();
		setPulseSize();
	}

	private void
	setPulseSize(){

		float radius = 0.2f;

		// Guns 2 to 5 take their radius from CentralConstants; any other value keeps 0.2. A bigger
		// radius reaches more fish per tap.
		if(CentralVariables.selectedGun == 2){
			radius = CentralConstants.gun_02_strength;
		} else if(CentralVariables.selectedGun == 3){
			radius = CentralConstants.gun_03_strength;
		} else if(CentralVariables.selectedGun == 4){
			radius = CentralConstants.gun_04_strength;
		} else if(CentralVariables.selectedGun == 5){
			radius = CentralConstants.gun_05_strength;
		}

		base.gameObject.GetComponent<CircleCollider2D>().radius = radius;
	}

	private void
	setPulseColor(){
		// Uses the same gun numbers as the radius; any other gun gives white.
		SpriteRenderer spriteRenderer = base.renderer as SpriteRenderer;

		if(CentralVariables.selectedGun == 2){
			spriteRenderer.color = new Color(255f/255f, 255f/255f, 64f/255f);
		} else if(CentralVariables.selectedGun == 3){
			spriteRenderer.color = new Color(64f/255f, 255f/255f, 128f/255f);
		} else if(CentralVariables.selectedGun == 4){
			spriteRenderer.color = new Color(0f, 255f/255f, 255f/255f);
		} else if(CentralVariables.selectedGun == 5){
			spriteRenderer.color = new Color(192f/255f, 128f/255f, 255f/255f);
		} else {
			spriteRenderer.color = new Color(255f/255f, 255f/255f, 255f/255f);
		} 
	}

	void	OnTriggerEnter2D(Collider2D other) {
		// Fires once per collider entering the trigger; colliders without UW_FishScript are
		// skipped.
		UW_FishScript fish = other.GetComponent<UW_FishScript>();
		
		if(fish != null){
			fish.fishTapped();
		}
		
	}

	public void
	destroyAfterAnimation(){
		Destroy(gameObject);
	}
}
