/*
 * Sets up and starts one underwater round through the camera, rope, fish and background
 * components. initUnderWaterSession has to run first: it passes a level-based start depth to
 * camera and rope and sets their speed. startUnderwaterSession then sets camera, rope and fish
 * moving.
 */
using UnityEngine;

public class
UW_Controller : MonoBehaviour {

	public UW_CameraController 	uw_camera;
	public UW_FishController 	uw_fishes;
	public UW_RopeController	uw_rope;
	public UW_bgController		uw_background;

	private float				startingBottomPosition = -30.72f;
	private float				transitionSpeed = 0.8f;

	public void
	initUnderWaterSession(){
		initPositionAgainstLevel();

		uw_camera.initPosition(startingBottomPosition);
		uw_rope.initPosition(startingBottomPosition);
		uw_background.initUnderWater();

		uw_camera.setSpeed(transitionSpeed);
		uw_rope.setSpeed(transitionSpeed);

		// Assumes the rope has a cage child with a UW_CageScript;
		// GetComponentInChildren returns the first match only.
		uw_rope.gameObject.GetComponentInChildren<UW_CageScript>().addRandomSway();
	}

	public void
	startUnderwaterSession(){
		uw_camera.startMoving();
		uw_rope.startMoving();
		uw_fishes.startMovingFishes();
	}

	private void
	initPositionAgainstLevel(){
		// Level 10 gives -(10 * 0.8) - 5 = -13, so deeper levels start lower.
		startingBottomPosition = -(CentralVariables.currentLevel * 0.8f) - 5f;
	}

}
