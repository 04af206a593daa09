/*
 * Animates the home menu. Start zooms it in, and zoomIn and zoomOut each run two iTween value
 * tweens over the same time. iTween calls setMenuScale and setMenuPosition by name on every tween
 * step. Update scrolls the clouds left and wraps them around.
 */
using UnityEngine;

public class HomeMenuAnimationScript : MonoBehaviour {

	public GameObject clouds;
	
	float menuPositionY;
	
	float menuScale = 1.0f;
	
	/// <summary>
	/// Shared by all four tweens, so the scale and position tweens in a zoom finish together.
	/// </summary>
	float transitionTime = 1.2F;
	
	// Use this for initialization
	void Start () {
		zoomIn ();
	}
	
	// Update is called once per frame
	void Update () {
		
		if (clouds.transform.localPosition.x > -2100) {
			clouds.transform.Translate (Vector3.left * Time.deltaTime * 10);
		} else {
			// Once the clouds pass x = -2100 they jump to x = 2100 and scroll left again.
			clouds.transform.localPosition = new Vector3(2100, clouds.transform.localPosition.y);
		}
	}

	public void zoomIn(){
		iTween.ValueTo (gameObject, iTween.Hash ("from", menuScale, "to", 1.4f, "onupdate", "setMenuScale", "easetype", "easeInOutSine", "time", transitionTime));
		iTween.ValueTo (gameObject, iTween.Hash ("from", menuPositionY, "to", 2f, "onupdate", "setMenuPosition", "easetype", "easeInOutSine", "time", transitionTime));
	}
	
	public void zoomOut(){
		iTween.ValueTo (gameObject, iTween.Hash ("from", menuScale, "to", 1.0f, "onupdate", "setMenuScale", "easetype", "easeInOutSine", "time", transitionTime));
		iTween.ValueTo (gameObject, iTween.Hash ("from", menuPositionY, "to", 0.01f, "onupdate", "setMenuPosition", "easetype", "easeInOutSine", "time", transitionTime));
	}

	public void setMenuScale(float scl){
		menuScale = scl;
		gameObject.transform.localScale = new Vector3 (menuScale, menuScale, 1f);
	}
	
	public void setMenuPosition(float pos){
		menuPositionY = pos;
		// The tweened value is scaled by 100, so zoomIn's target of 2 places the menu at y = 200.
		gameObject.transform.localPosition = new Vector3 (0f, menuPositionY * 100f, 0f);
	}
}
