/*
 * After startMoving, moves the camera up the y axis at cameraSpeed, measured against
 * undergroundScene, and stops at the scene's y plus topPositionLimit. Movement waits while the
 * game is paused, and initPosition places the camera at a given height above the scene.
 */
using UnityEngine;

public class UW_CameraController : MonoBehaviour {

	public Transform undergroundScene;
	
	private bool isMoving = false;
	
	private float cameraSpeed = 0.5f;
	
	private float topPositionLimit = 0; 
	
	public void initPosition(float pos){
		transform.position = new Vector3(undergroundScene.position.x,undergroundScene.position.y + pos,-30);
	}
	
	public void setSpeed(float s){
		// Any s outside 0.2 to 1.0 falls back to 0.8, not to the previous speed or to the starting
		// 0.5.
		cameraSpeed = 0.8f;
		
		if (s >= 0.2f && s <= 1.0f){
		cameraSpeed = s;
		}
	}
		
	public void startMoving(){
		isMoving = true;
	}
		
	void Update () {
		
		if (isMoving && CentralVariables.isGamePause == false){
			if (transform.position.y >= undergroundScene.position.y + topPositionLimit){
				isMoving = false;
			} else {
				// Scaling by Time.deltaTime keeps the speed in units per second, whatever the
				// frame rate.
				transform.Translate(new Vector3(0,cameraSpeed*Time.deltaTime,0));
			}
		}
	}
	
}
