/*
 * Widens this object and the two above-water layers on wider screens, based on the width-to-height
 * ratio read once in Awake.
 */
using UnityEngine;

public class AW_StretchScript : MonoBehaviour {

	public Transform water_above_back;
	public Transform water_above_front;

	void Awake () {

		float screenRatio = (float)Screen.width/(float)Screen.height;

		float width = 1.0f;
		
		// Example: 16:9 (1.78) gives 1.2, 3:2 (1.5) gives 1.1, and 4:3 (1.33) keeps 1.0.
		if(screenRatio >= 1.58f){
			width = 1.2f;
		} else if(screenRatio >= 1.48f){
			width = 1.1f;
		}

		transform.localScale = new Vector3 (width, 1.0f, 1.0f);

		setWaterWidth_02();
	}

	/// <summary>
	/// Water scaling with steps of 1.1, 1.2 and 1.45 and a height of 1.9.
	/// </summary>
	void setWaterWidth_01(){
		
		float screenRatio = (float)Screen.width/(float)Screen.height;
		
		float width = 1.1f;
		
		if(screenRatio >= 1.58f){
			width = 1.45f;
		} else if(screenRatio >= 1.48f){
			width = 1.2f;
		}


		float height = 1.9f;
		
		water_above_back.localScale = new Vector3 (width, height, 1.0f);
		water_above_front.localScale = new Vector3 (width, height, 1.0f);
	}

	/// <summary>
	/// Uses the same ratio thresholds as Awake. Both water layers get the same scale so they stay
	/// aligned, and the height is fixed at 1.1.
	/// </summary>
	void setWaterWidth_02(){
		
		float screenRatio = (float)Screen.width/(float)Screen.height;
		
		float width = 1.0f;
		
		if(screenRatio >= 1.58f){
			width = 1.35f;
		} else if(screenRatio >= 1.48f){
			width = 1.15f;
		}
		
		
		float height = 1.1f;
		
		water_above_back.localScale = new Vector3 (width, height, 1.0f);
		water_above_front.localScale = new Vector3 (width, height, 1.0f);
	}
}
