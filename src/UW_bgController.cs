/*
 * When initUnderWater is called, scales and places the underwater background pieces relative to
 * the camera height, and widens the top sprite on wider screens.
 */
using UnityEngine;

public class UW_bgController : MonoBehaviour {
	public Transform background;
	public Transform underWaterSand;
	public Transform underWaterBase;
	public Transform topSprite;

	public Transform myCamera;
	
	public void initUnderWater(){
		background.localScale = new Vector3(1.5f, Mathf.Abs(7.68f-(myCamera.position.y-7.68f))*0.05f, 1f);
		underWaterSand.localPosition = new Vector3(0f, myCamera.position.y - 14.9f, -0.1f);
		underWaterBase.localPosition = new Vector3(0, myCamera.position.y - 14.9f, -0f);
		setTopSprite();
	}
	
	void setTopSprite(){
		float ratio = (float)Screen.width / (float)Screen.height;
		float width = 1.0f;
		// For example, 1920×1080 gives a ratio of 1.78 and a width of 1.35, while 4:3 gives 1.33
		// and keeps 1.0.
		if(ratio >= 1.58f){
			width = 1.35f;
		}else if(ratio >= 1.48f){
			width = 1.12f;
		}
		topSprite.localScale = new Vector3(width, 1f, 1f);
	}
}
