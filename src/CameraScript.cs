/*
 * Fades a black overlay in and out to hide camera transitions between the above-water and
 * underwater views. Each transition chains two 0.5-second iTween value tweens. The first fades to
 * opaque, and its oncomplete callback sets up the new view and fades back; a final callback then
 * notifies the controller.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour {

	public Renderer cameraOverlay;

	private float overlayOpacity;
	private float animationTime;

	void Start () {
		overlayOpacity = 0.0f;
		animationTime = 0.5f;
	}

	public void moveCameraToUnderWater(){

		// Starts from the current opacity, so a fade that begins mid-tween continues from where
		// the overlay is instead of jumping.
		iTween.ValueTo(gameObject, iTween.Hash("from", overlayOpacity, "to", 1, "onupdate", "updateOpacity", "easetype", "linear", "time", animationTime, "oncomplete", "positionCameraToUnderWater"));
	}

	public void positionCameraToUnderWater(){
		// Prepares the underwater session while the screen is fully black; the session starts only
		// after the fade back completes.
		GameObject.FindGameObjectWithTag ("UnderWaterController").GetComponent<UW_Controller> ().initUnderWaterSession ();
		iTween.ValueTo(gameObject, iTween.Hash("from", overlayOpacity, "to", 0, "onupdate", "updateOpacity", "easetype", "linear", "time", animationTime, "oncomplete", "underwaterAnimationComplete"));
	}

	public void underwaterAnimationComplete(){

		GameObject.FindGameObjectWithTag ("UnderWaterController").GetComponent<UW_Controller> ().startUnderwaterSession ();
	}

	public void moveCameraToAboveWater(){
		iTween.ValueTo(gameObject, iTween.Hash("from", overlayOpacity, "to", 1, "onupdate", "updateOpacity", "easetype", "linear", "time", animationTime, "oncomplete", "positionCameraToAboveWater"));
		
	}

	public void positionCameraToAboveWater(){
		// The camera is moved while the overlay is opaque, so the jump is hidden.
		transform.position = new Vector3 (0.0f, 0.0f, -10.0f);
		
		iTween.ValueTo(gameObject, iTween.Hash("from", overlayOpacity, "to", 0, "onupdate", "updateOpacity", "easetype", "linear", "time", animationTime, "oncomplete", "abovewaterAnimationComplete"));

	}

	public void abovewaterAnimationComplete(){
		GameObject.FindGameObjectWithTag ("GameController").GetComponent<GameplayScript> ().AboveWaterAnimationComplete ();
	}

	/// <summary>
	/// Called on each tween step with the interpolated value, and storing it lets the next tween
	/// start from there. Only the alpha changes; the colour stays black.
	/// </summary>
	public void updateOpacity(float opc){
		
		overlayOpacity = opc;
		
		cameraOverlay.material.color = new Color (0.0f, 0.0f, 0.0f, overlayOpacity);
	}
}
