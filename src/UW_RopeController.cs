/*
 * Raises the rope from its start depth and, on reaching local y 11.6, ends the round as a success
 * and starts the gameplay camera animation.
 */
using UnityEngine;

public class UW_RopeController : MonoBehaviour {

	private bool			isMoving = false;

	private float			topPositionLimit = 11.6f;

	private float			ropeSpeed = 0.5f;

	public void		initPosition(float pos){
		base.transform.localPosition = new Vector3(0f, pos, 0f);
	}

	public void		setSpeed(float s){
		// Speeds outside 0.2 to 1.0 fall back to 0.8.
		ropeSpeed = 0.8f;
		if(s>=0.2f && s<=1.0f)
			ropeSpeed = s;
	}

	public void
	startMoving(){
		isMoving = true;
	}

	public void
	stopRope(){
		isMoving = false;
	}

	void	Update () {
		if(isMoving == true && CentralVariables.isGamePause == false){
			if(base.transform.localPosition.y >= topPositionLimit){
				isMoving = false;
				CentralVariables.gameSuccess = true;
				GameObject.FindGameObjectWithTag("GameController").GetComponent<GameplayScript>().AnimateCameraToAboveWater();
			}else{
				base.transform.Translate(new Vector3(0f, ropeSpeed*Time.deltaTime, 0f));
			}
		}
	}
}
