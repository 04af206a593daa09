/*
 * Spawns and paces the fish of an underwater round and turns taps into pulses. Start reads the
 * current level for fish type weights, fish count and base speed, adapts spawn distance and speed
 * to the screen aspect ratio, then adds the season bonus. startMovingFishes schedules the first
 * wave of addFish calls; after that, each fish that turns or leaves asks for one replacement.
 * Update turns each new touch, or editor mouse click, into a pulse while underwater.
 */
using UnityEngine;

public class UW_FishController : MonoBehaviour {

	/// <summary>
	/// Length of the weight table; fishesPrefab needs at least this many entries, since selectFish
	/// can return any index below it.
	/// </summary>
	private const int		totalNumberOfFish = 8;

	public Transform 		cameraPosition;
	public GameObject[]		fishesPrefab;

	public GameObject		PulseAnimation;

	private RuntimePlatform platform = Application.platform;
	private float[]			FW;

	/// <summary>
	/// This and numberOfFishes are overwritten in Start by the level tables, whose default cases
	/// also cover unknown levels.
	/// </summary>
	private float			fishesSpeed = 2f;
	private int				numberOfFishes = 5;

	private float			maxHeight = 4.5f;
	private float			minHeight = 0.5f;

	private float 			minAngle = -5f;
	private float 			maxAngle = 15f;

	/// <summary>
	/// Horizontal distance from the controller at which fish spawn, larger on wider screens.
	/// </summary>
	private float 			init_position_x;

	void	Start () {
		setWeightages();
		initNumberOfFishes();
		initFishesSpeed();

		float ratio =(float)(Screen.width)/(float)(Screen.height);

		init_position_x = 13.5f;

		// Example: a 1920x1080 screen has a ratio of about 1.78 and uses 17; 1024x768 gives 1.33
		// and keeps 13.5.
		if(ratio >= 1.58f){		//16:9
			init_position_x = 17f;
		}else if(ratio >= 1.48f){		//15:9
			init_position_x = 14.8f;
		}

		// The level's speed grows with width. At 1.78, level 0's 3 * 1.78 * 0.8 gives about 4.27.
		fishesSpeed = fishesSpeed * ratio * 0.8f;

		// Runs after the ratio scaling, so the season's speed bonus is not scaled by screen width.
		addPostSeasonDefficulty();
	}

	public void
	startMovingFishes(){
		// Fish i is added after 0.5 * i + 0.5 seconds, so five fish arrive at 0.5, 1.0, 1.5, 2.0
		// and 2.5 seconds. Only this first wave is scheduled here.
		float time = 0.5f;
		for(int i=0; i<numberOfFishes; i++){
			Invoke("addFish", (time*i) + time);
		}
	}
	
	public void
	addFish(){
		// The int overload returns 0 or 1: 0 spawns the fish left of the controller, 1 on the
		// right, where it is then set to swim left.
		float random_dir = Random.Range(0, 2);
		float x = init_position_x + base.transform.position.x;
		if(random_dir == 0){
			x = -init_position_x + base.transform.position.x;
		}

		float random_y = Random.Range(minHeight, maxHeight);
		float y = cameraPosition.position.y + random_y;
		// Higher prefab indexes swim faster, by 0.1 per index before the ±0.02 jitter of setSpeed.
		int	  fish_index = selectFish();

		float angle = Random.Range(minAngle, maxAngle);

		GameObject fish = Instantiate(fishesPrefab[fish_index], new Vector3(x, y, 0.0f), Quaternion.Euler(0f, 0f, angle)) as GameObject;
		fish.transform.parent = base.transform;

		UW_FishScript fishScript = fish.GetComponent<UW_FishScript>();
		fishScript.fishSpeed = fishesSpeed + (fish_index*0.1f);

		fishScript.setSpeed();

		if(random_dir == 1){
			fishScript.moveRight = false;
			// Negating the angle mirrors the tilt for fish that swim left.
			fish.transform.localRotation = Quaternion.Euler(0f, 0f, -angle);
		}
	}

	private void
	Update () {
		// Only touch platforms and the Windows and macOS editors read input; anywhere else no
		// pulses are created.
		if(platform == RuntimePlatform.IPhonePlayer || platform == RuntimePlatform.Android){
			for (int i=0; i<Input.touchCount; i++){
				if(Input.GetTouch(i).phase == TouchPhase.Began){
					checkTouch(Input.GetTouch(i).position);
				}
			}
		}else if(platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor){
			if(Input.GetMouseButtonDown(0)){
				checkTouch(Input.mousePosition);
			}
		}
	}

	private void
	checkTouch(Vector2 pos){
		// Touches outside the underwater phase do nothing. The pulse sits at z -2 and hits fish
		// through its own trigger.
		Vector3 position = Camera.main.ScreenToWorldPoint(pos);
		if(CentralVariables.isUnderWater){
			Instantiate(PulseAnimation, new Vector3(position.x, position.y, -2f), Quaternion.Euler( new Vector3( 0f, 0f, 0f ) ) );
			GameObject.FindGameObjectWithTag("gameplaySoundManager").GetComponent<GamplaySoundsScript>().playPulseSound();
		}
	}

	private int
	selectFish(){
		int index = 0;
		// Walks the cumulative weights and returns the first index whose running sum reaches the
		// draw. Example at level 0: a draw of 0.55 fails 0.4 and passes 0.7, giving index 1. If
		// rounding leaves every sum below the draw, index stays 0.
		float random = Random.Range(0f, 1f);
		for(int i=0; i<FW.Length; i++){
			float fw = 0f;
			for(int j=0; j<=i; j++){
				fw += FW[j];
			}
			if(random <= fw){
				index = i;
				break;
			}
		}

		return index;
	}

	private void
	setWeightages(){
		// Each row for levels 0 to 20 sums to 1 and moves weight toward higher indexes as levels
		// rise; any other level gets a spread over all eight types.
		FW = new float[totalNumberOfFish];

		switch(CentralVariables.currentLevel){
			case 0:
				FW[0] = 0.4f;
				FW[1] = 0.3f;
				FW[2] = 0.3f;
				FW[3] = 0f;
				FW[4] = 0f;
				FW[5] = 0f;
				FW[6] = 0f;
				FW[7] = 0f;
				break;

			case 1:
				FW[0] = 0.3f;
				FW[1] = 0.3f;
				FW[2] = 0.4f;
	  			FW[3] = 0f;
				FW[4] = 0f;
				FW[5] = 0f;
				FW[6] = 0f;
				FW[7] = 0f;
				break;

			case 2:
				FW[0] = 0.4f;
				FW[1] = 0.3f;
				FW[2] = 0.2f;
	  			FW[3] = 0.1f;
				FW[4] = 0f;
				FW[5] = 0f;
				FW[6] = 0f;
				FW[7] = 0f;
				break;

			case 3:
				FW[0] = 0.2f;
				FW[1] = 0.2f;
				FW[2] = 0.3f;
	  			FW[3] = 0.3f;
				FW[4] = 0f;
				FW[5] = 0f;
				FW[6] = 0f;
				FW[7] = 0f;
				break;

			case 4:
				FW[0] = 0.2f;
				FW[1] = 0.2f;
				FW[2] = 0.2f;
	  			FW[3] = 0.2f;
				FW[4] = 0.2f;
				FW[5] = 0f;
				FW[6] = 0f;
				FW[7] = 0f;
				break;

			case 5:
				FW[0] = 0.1f;
				FW[1] = 0.2f;
				FW[2] = 0.3f;
	  			FW[3] = 0.4f;
				FW[4] = 0f;
				FW[5] = 0f;
				FW[6] = 0f;
				FW[7] = 0f;
				break;

			case 6:
				FW[0] = 0.1f;
				FW[1] = 0.1f;
				FW[2] = 0.2f;
	  			FW[3] = 0.3f;
				FW[4] = 0.3f;
				FW[5] = 0f;
				FW[6] = 0f;
				FW[7] = 0f;
				break;

			case 7:
				FW[0] = 0f;
				FW[1] = 0.2f;
				FW[2] = 0.2f;
	  			FW[3] = 0.2f;
				FW[4] = 0.4f;
				FW[5] = 0f;
				FW[6] = 0f;
				FW[7] = 0f;
				break;

			case 8:
				FW[0] = 0f;
				FW[1] = 0.1f;
				FW[2] = 0.2f;
	  			FW[3] = 0.3f;
				FW[4] = 0.4f;
				FW[5] = 0f;
				FW[6] = 0f;
				FW[7] = 0f;
				break;

			case 9:
				FW[0] = 0f;
				FW[1] = 0f;
				FW[2] = 0.2f;
	  			FW[3] = 0.2f;
				FW[4] = 0.3f;
				FW[5] = 0.3f;
				FW[6] = 0f;
				FW[7] = 0f;
				break;

			case 10:
				FW[0] = 0f;
				FW[1] = 0f;
				FW[2] = 0.1f;
	  			FW[3] = 0.2f;
				FW[4] = 0.3f;
				FW[5] = 0.4f;
				FW[6] = 0f;
				FW[7] = 0f;
				break;

			case 11:
				FW[0] = 0f;
				FW[1] = 0f;
				FW[2] = 0.2f;
	  			FW[3] = 0.3f;
				FW[4] = 0.1f;
				FW[5] = 0.4f;
				FW[6] = 0f;
				FW[7] = 0f;
				break;

			case 12:
				FW[0] = 0f;
				FW[1] = 0f;
				FW[2] = 0f;
	  			FW[3] = 0.2f;
				FW[4] = 0.4f;
				FW[5] = 0.4f;
				FW[6] = 0f;
				FW[7] = 0f;
				break;

			case 13:
				FW[0] = 0f;
				FW[1] = 0f;
				FW[2] = 0f;
	  			FW[3] = 0.2f;
				FW[4] = 0.3f;
				FW[5] = 0.3f;
				FW[6] = 0.2f;
				FW[7] = 0f;
				break;

			case 14:
				FW[0] = 0f;
				FW[1] = 0f;
				FW[2] = 0f;
	  			FW[3] = 0.1f;
				FW[4] = 0.2f;
				FW[5] = 0.3f;
				FW[6] = 0.4f;
				FW[7] = 0f;
				break;

			case 15:
				FW[0] = 0f;
				FW[1] = 0f;
				FW[2] = 0f;
	  			FW[3] = 0.1f;
				FW[4] = 0.3f;
				FW[5] = 0.2f;
				FW[6] = 0.3f;
				FW[7] = 0.1f;
				break;

			case 16:
				FW[0] = 0f;
				FW[1] = 0f;
				FW[2] = 0f;
	  			FW[3] = 0f;
				FW[4] = 0.3f;
				FW[5] = 0.3f;
				FW[6] = 0.2f;
				FW[7] = 0.2f;
				break;

			case 17:
				FW[0] = 0f;
				FW[1] = 0f;
				FW[2] = 0f;
	  			FW[3] = 0f;
				FW[4] = 0.2f;
				FW[5] = 0.2f;
				FW[6] = 0.3f;
				FW[7] = 0.3f;
				break;

			case 18:
				FW[0] = 0f;
				FW[1] = 0f;
				FW[2] = 0f;
	  			FW[3] = 0f;
				FW[4] = 0f;
				FW[5] = 0.4f;
				FW[6] = 0.3f;
				FW[7] = 0.3f;
				break;

			case 19:
				FW[0] = 0f;
				FW[1] = 0f;
				FW[2] = 0f;
	  			FW[3] = 0f;
				FW[4] = 0f;
				FW[5] = 0.2f;
				FW[6] = 0.4f;
				FW[7] = 0.4f;
				break;

			case 20:
				FW[0] = 0f;
				FW[1] = 0f;
				FW[2] = 0f;
	  			FW[3] = 0f;
				FW[4] = 0f;
				FW[5] = 0.2f;
				FW[6] = 0.2f;
				FW[7] = 0.6f;
				break;

			default:
				FW[0] = 0.2f;
				FW[1] = 0.2f;
				FW[2] = 0.1f;
	  			FW[3] = 0.1f;
				FW[4] = 0.1f;
				FW[5] = 0.1f;
				FW[6] = 0.1f;
				FW[7] = 0.1f;
				break;
		}
	}

	private void
	initNumberOfFishes(){
		// Adds about one fish every three levels, from 5 at level 0 to 12 at level 20.
		switch(CentralVariables.currentLevel){
			case 0:					numberOfFishes = 5;				break;
			case 1:					numberOfFishes = 5;				break;
			case 2:					numberOfFishes = 5;				break;
			case 3:					numberOfFishes = 6;				break;
			case 4:					numberOfFishes = 6;				break;
			case 5:					numberOfFishes = 6;				break;
			case 6:					numberOfFishes = 7;				break;
			case 7:					numberOfFishes = 7;				break;
			case 8:					numberOfFishes = 7;				break;
			case 9:					numberOfFishes = 8;				break;
			case 10:				numberOfFishes = 8;				break;
			case 11:				numberOfFishes = 8;				break;
			case 12:				numberOfFishes = 9;				break;
			case 13:				numberOfFishes = 9;				break;
			case 14:				numberOfFishes = 9;				break;
			case 15:				numberOfFishes = 10;			break;
			case 16:				numberOfFishes = 10;			break;
			case 17:				numberOfFishes = 10;			break;
			case 18:				numberOfFishes = 11;				break;
			case 19:				numberOfFishes = 11;				break;
			case 20:				numberOfFishes = 12;				break;
			default:				numberOfFishes = 5;				break;
		}
	}

	private void
	initFishesSpeed(){
		// Base speeds from 3.0 to 4.3, before Start scales them by the aspect ratio.
		switch(CentralVariables.currentLevel){
		
			case 0: fishesSpeed = 3.0f;
				break;
				
			case 1: fishesSpeed = 3.0f;
				break;
				
			case 2: fishesSpeed = 3.1f;
				break;
				
			case 3: fishesSpeed = 3.2f;
				break;
				
			case 4: fishesSpeed = 3.2f;
				break;
				
			case 5: fishesSpeed = 3.3f;
				break;
				
			case 6: fishesSpeed = 3.4f;
				break;
				
			case 7: fishesSpeed = 3.4f;
				break;
				
			case 8: fishesSpeed = 3.5f;
				break;
				
			case 9: fishesSpeed = 3.6f;
				break;
				
			case 10: fishesSpeed = 3.7f;
				break;
				
			case 11: fishesSpeed = 3.8f;
				break;
				
			case 12: fishesSpeed = 3.9f;
				break;
				
			case 13: fishesSpeed = 3.9f;
				break;
				
			case 14: fishesSpeed = 4.0f;
				break;
				
			case 15: fishesSpeed = 4.0f;
				break;
				
			case 16: fishesSpeed = 4.1f;
				break;
				
			case 17: fishesSpeed = 4.1f;
				break;
				
			case 18: fishesSpeed = 4.2f;
				break;
				
			case 19: fishesSpeed = 4.2f;
				break;
				
			case 20: fishesSpeed = 4.3f;
				break;
				
			default: fishesSpeed = 3.0f;
				break;
		}
	}

	private void
	addPostSeasonDefficulty(){
		// Season 1 adds 0.2 speed, two fish and 5 degrees of tilt; season 2 doubles each. Example:
		// level 20 in season 2 spawns 12 + 4 = 16 fish. Other seasons change nothing.
		if(CentralVariables.currentSeason == 1){
			fishesSpeed += 0.2f;
			numberOfFishes += 2;
			maxAngle += 5f;
		}else if(CentralVariables.currentSeason == 2){
			fishesSpeed += 0.4f;
			numberOfFishes += 4;
			maxAngle += 10f;
		}
	}

}
