using UnityEngine;

/// <summary>
/// Drifts within a box and picks a new random velocity every 4 to 5 seconds.
/// </summary>
public class UW_JellyFishScript : MonoBehaviour {

	private float moveSpeed_x;
	private float moveSpeed_y;

	private float speed_x = 1f;
	private float speed_y = 0.75f;

	private float moveRange_x = 10.0f;
	private float moveRange_y = 6.0f;	

	void	Start () {
		changeDirectionAndSpeed();
	}

	void	LateUpdate () {
		base.transform.Translate(new Vector3( moveSpeed_x * Time.deltaTime, moveSpeed_y * Time.deltaTime, 0f));

		// Reverses on leaving the range, only while still heading out, rather than clamping. A fast
		// frame can push it slightly past the edge before it turns back.
		if((base.transform.localPosition.x > moveRange_x && moveSpeed_x > 0) || (base.transform.localPosition.x < -moveRange_x && moveSpeed_x < 0)){
			moveSpeed_x = -moveSpeed_x;
		}
		if((base.transform.localPosition.y > moveRange_y && moveSpeed_y > 0) || (base.transform.localPosition.y < -moveRange_y && moveSpeed_y < 0)){
			moveSpeed_y = -moveSpeed_y;
		}
	}

	private void
	changeDirectionAndSpeed(){
		// speed_y of 0.75 gives 0.25 to 1.25, and speed_x of 1 gives 0.5 to 1.5.
		moveSpeed_x = Random.Range(speed_x-0.5f, speed_x+0.5f);
		moveSpeed_y = Random.Range(speed_y-0.5f, speed_y+0.5f);

		// Ints exclude the upper bound, so this is 0 to 2.
		int direction = Random.Range(0,3);

		if(direction == 0){			//	x axis direction change
			moveSpeed_x = - moveSpeed_x;
		}else if(direction == 1){	//	y axis direction change
			moveSpeed_y = - moveSpeed_y;
		}else if(direction == 2){	//	x and y axis direction change
			moveSpeed_x = - moveSpeed_x;
			moveSpeed_y = - moveSpeed_y;
		}

		float delay = Random.Range(4f, 5f);

		// Re-invokes itself, so the cycle lasts as long as the object.
		Invoke("changeDirectionAndSpeed", delay);
	}
}
