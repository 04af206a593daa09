/*
 * Makes a crab wobble around its starting z angle. Each iTween swing goes 5 degrees to one side
 * over 0.02 to 0.18 seconds and, on completion, calls the opposite method, so left and right
 * alternate for as long as the object exists.
 */
using UnityEngine;

public class UW_CrabStaticScript : MonoBehaviour {

	private float initAngle;
	private float rotAngle=5;
	private float rotTime=0.1f;
	private float rotDiff = 0.08f;

	void	Start () {
		initAngle = base.transform.eulerAngles.z;

		rotateLeft();
	}

	public void
	rotateLeft(){
		
		float swingTime = Random.Range(rotTime-rotDiff, rotTime+rotDiff);
		
		iTween.RotateTo(base.gameObject, iTween.Hash("z", initAngle + rotAngle, "islocal", true, "time", swingTime, "easetype","easeInOutSine", "oncomplete", "rotateRight"));
	}

	public void
	rotateRight(){

		float swingTime = Random.Range(rotTime-rotDiff, rotTime+rotDiff);
		
		iTween.RotateTo(base.gameObject, iTween.Hash("z", initAngle - rotAngle, "islocal", true, "time", swingTime, "easetype","easeInOutSine", "oncomplete", "rotateLeft"));
		
	}
}
