/*
 * Runs a timing meter. A hook needle spins clockwise at a rising speed, and a tap or Space stops
 * it and grades where it stopped as perfect, success or miss. Level and season tables applied in
 * Start set the speed range, the overlay size and whether the hook can freeze. The overlay size
 * plus an addon capped at 0.04 drives both the overlay shader cutoff and the start of the success
 * arc, which runs up to 360 degrees. Update turns the needle and redraws the arc, and on freeze
 * levels it ends the round as a failure once a timer has run out and the needle enters a random
 * angle band. A tap sets hookStopped and calls throwHook 0.1 seconds later, which reports the
 * grade to GameplayScript.
 */
using UnityEngine;

public class AW_MeterScript : MonoBehaviour {

	public GameObject hook;
	/// <summary>
	/// The current spin rate; the needle turns hookSpeed*50 degrees per second, so 8 gives 400.
	/// Start resets it to minHookSpeed and Update raises it toward maxHookSpeed.
	/// </summary>
	public float hookSpeed;
	/// <summary>
	/// These defaults are overwritten in Start by initHookSpeed, whose switch sets both bounds for
	/// every level value, including the default case.
	/// </summary>
	public float minHookSpeed = 5.0f;
	public float maxHookSpeed = 8.0f;
	/// <summary>
	/// Added once per frame rather than per second, so the ramp depends on frame rate: going from 8
	/// to 10 takes 400 frames, about 6.7 seconds at 60 fps.
	/// </summary>
	public float speedOverTimeRatio = 0.005f;

	/// <summary>
	/// Set by a tap or a freeze. It halts rotation and makes setAddonValue ignore new values; only
	/// initValues clears it.
	/// </summary>
	private bool hookStopped;

	/// <summary>
	/// Value fed to the overlay shader's _Cutoff and to the arc formula, where 0.8 puts the arc
	/// start at 263 degrees and 1.0 at 353; replaced per level in Start.
	/// </summary>
	private float overlaySize = 0.8f;
	/// <summary>
	/// Freeze angles are drawn between these bounds, and the freeze check ignores needle angles at
	/// or below minAngle.
	/// </summary>
	private const float minAngle = 20.0f;
	private const float maxAngle = 160.0f;
	/// <summary>
	/// Half-width in degrees of the perfect window around the success-arc midpoint; seasons 1 and 2
	/// cut it to 3.5 and 2.
	/// </summary>
	private float perfectAngleFactor = 5f;
	private float maxSuccessAngle = 360.0f;
	/// <summary>
	/// Recomputed from the overlay size at the start of every grading, so this initial value is
	/// never compared.
	/// </summary>
	private float minSuccessAngle = 270.0f;

	private bool shouldFreezeHook;
	private bool hookFrozen;
	/// <summary>
	/// Stays zero until the freeze timer runs out, and the freeze check in Update does nothing
	/// while it is zero.
	/// </summary>
	private float freezeAngle;
	/// <summary>
	/// Seconds of running needle time before freeze angles are drawn; seasons 1 and 2 lower it to 9
	/// and 6.
	/// </summary>
	private float hookFreezeTime = 12.0f;
	/// <summary>
	/// Advanced only in frames where the needle turns, so time spent paused or stopped doesn't
	/// count toward hookFreezeTime.
	/// </summary>
	private float runningTime;

	public GameObject overlay;
	public GameObject perfectArea;
	public GameObject meterIce;

	/// <summary>
	/// Extra overlay size set through setAddonValue. It raises the cutoff and moves the success arc
	/// start later, which narrows the arc.
	/// </summary>
	public float overlayAddonValue;

	/// <summary>
	/// Shows the ice object and, 3 seconds later, asks GameplayScript to show the frozen panel.
	/// </summary>
	void freezeHook(){
		meterIce.SetActive (true);
		Invoke ("showFrozenPanel", 3.0f);
	}

	void showFrozenPanel(){
		GameObject.FindGameObjectWithTag ("GameController").GetComponent <GameplayScript> ().showHookFrozenPanel ();
	}

	void Start () {
		initHookSpeed ();
		initMeterSize ();

		// The needle starts at 270 degrees and turns clockwise, so z falls to 0, wraps to 360 and
		// reaches the success arc near the end of its first full turn.
		hook.transform.eulerAngles = new Vector3 (0.0f, 0.0f, 270.0f);

		// Season bonuses run after initHookSpeed so they add to the level's speeds; running them
		// first would have them overwritten. The needle then starts at the raised minimum.
		addPostSeasonDefficulty ();
		initValues ();
		overlay.renderer.material.SetFloat ("_Cutoff", overlaySize + overlayAddonValue);
		// Example: level 0 gives overlaySize 0.85, so with no addon the arc starts at 263 +
		// 90*0.05/0.2 = 285.5 and the perfect marker sits at (285.5+360)/2 = 322.75.
		float successStartAngle = 263.0f + (90.0f * (overlaySize + overlayAddonValue - 0.8f ) / 0.2f); 
		float fullAngle = 360.0f;

		float newAngle =  (successStartAngle + fullAngle) / 2.0f;
		perfectArea.transform.localRotation = Quaternion.Euler (new Vector3 (0.0f, 0.0f, newAngle));
		setHookFreeze ();
	}

	/// <summary>
	/// Adds speed, tightens the perfect window and shortens the freeze timer for seasons 1 and 2;
	/// any other season value leaves the level settings unchanged.
	/// </summary>
	void addPostSeasonDefficulty(){

		if (CentralVariables.currentSeason == 1) {
			minHookSpeed += 1;
			maxHookSpeed += 1;
			perfectAngleFactor -= 1.5f;
			hookFreezeTime = 9.0f;
		} else if (CentralVariables.currentSeason == 2) {
			minHookSpeed += 2;
			maxHookSpeed += 2;
			perfectAngleFactor -= 3;
			hookFreezeTime = 6.0f;
		}
	}

	/// <summary>
	/// Levels 0-29 come in groups of three, each group 0.5 faster than the last, starting from
	/// 8-10. Any other level, including negative values, gets 13-15. Max is always min + 2.
	/// </summary>
	void initHookSpeed(){

		switch (CentralVariables.currentLevel) {

		case 0:
			minHookSpeed = 8.0f;
			maxHookSpeed = 10.0f;
			break;
			
		case 1:
			minHookSpeed = 8.0f;
			maxHookSpeed = 10.0f;
			break;
			
		case 2:
			minHookSpeed = 8.0f;
			maxHookSpeed = 10.0f;
			break;
			
		case 3:
			minHookSpeed = 8.5f;
			maxHookSpeed = 10.5f;
			break;
			
		case 4:
			minHookSpeed = 8.5f;
			maxHookSpeed = 10.5f;
			break;

		case 5:
			minHookSpeed = 8.5f;
			maxHookSpeed = 10.5f;
			break;
			
		case 6:
			minHookSpeed = 9.0f;
			maxHookSpeed = 11.0f;
			break;

		case 7:
			minHookSpeed = 9.0f;
			maxHookSpeed = 11.0f;
			break;

		case 8:
			minHookSpeed = 9.0f;
			maxHookSpeed = 11.0f;
			break;

		case 9:
			minHookSpeed = 9.5f;
			maxHookSpeed = 11.5f;
			break;

		case 10:
			minHookSpeed = 9.5f;
			maxHookSpeed = 11.5f;
			break;
			
		case 11:
			minHookSpeed = 9.5f;
			maxHookSpeed = 11.5f;
			break;
			
		case 12:
			minHookSpeed = 10.0f;
			maxHookSpeed = 12.0f;
			break;
			
		case 13:
			minHookSpeed = 10.0f;
			maxHookSpeed = 12.0f;
			break;
			
		case 14:
			minHookSpeed = 10.0f;
			maxHookSpeed = 12.0f;
			break;
			
		case 15:
			minHookSpeed = 10.5f;
			maxHookSpeed = 12.5f;
			break;
			
		case 16:
			minHookSpeed = 10.5f;
			maxHookSpeed = 12.5f;
			break;
			
		case 17:
			minHookSpeed = 10.5f;
			maxHookSpeed = 12.5f;
			break;
			
		case 18:
			minHookSpeed = 11.0f;
			maxHookSpeed = 13.0f;
			break;
			
		case 19:
			minHookSpeed = 11.0f;
			maxHookSpeed = 13.0f;
			break;
			
		case 20:
			minHookSpeed = 11.0f;
			maxHookSpeed = 13.0f;		
			break;
			
		case 21:
			minHookSpeed = 11.5f;
			maxHookSpeed = 13.5f;			
			break;
			
		case 22:
			minHookSpeed = 11.5f;
			maxHookSpeed = 13.5f;			
			break;
			
		case 23:
			minHookSpeed = 11.5f;
			maxHookSpeed = 13.5f;			
			break;
			
		case 24:
			minHookSpeed = 12f;
			maxHookSpeed = 14f;
				break;
				
				
			case 25:
				minHookSpeed = 12f;
				maxHookSpeed = 14f;
				break;
				
			case 26:
			
				minHookSpeed = 12f;
				maxHookSpeed = 14f;
				break;
			
			case 27:
				minHookSpeed = 12.5f;
				maxHookSpeed = 14.5f;
				break;
			
			case 28:
				minHookSpeed = 12.5f;
				maxHookSpeed = 14.5f;

				break;
			
			case 29:
				minHookSpeed = 12.5f;
				maxHookSpeed = 14.5f;
				break;
			
			default:
				minHookSpeed = 13f;
				maxHookSpeed = 15f;
				break;
		}
	}

	/// <summary>
	/// Level 0 gets 0.85, and each later level adds 0.005 up to 0.95 at level 20, which holds
	/// through 29; other levels get 0.9. At 0.95 the arc starts at 330.5 and spans 29.5 degrees,
	/// against 74.5 degrees at level 0.
	/// </summary>
	void initMeterSize(){
		switch (CentralVariables.currentLevel) {

		case 0:
			overlaySize = 0.85f;
			break;
			
		case 1:
			overlaySize = 0.855f;
			break;
			
		case 2:
			overlaySize = 0.86f;
			break;
			
		case 3:
			overlaySize = 0.865f;
			break;
			
		case 4:
			overlaySize = 0.87f;
			break;

		case 5:
			overlaySize = 0.875f;
			break;

		case 6:
			overlaySize = 0.88f;
			break;

		case 7:
			overlaySize = 0.885f;
			break;

		case 8:
			overlaySize = 0.89f;
			break;

		case 9:
			overlaySize = 0.895f;
			break;

		case 10:
			overlaySize = 0.9f;
			break;
			
		case 11:
			overlaySize = 0.905f;
			break;
			
		case 12:
			overlaySize = 0.91f;
			break;
			
		case 13:
			overlaySize = 0.915f;
			break;
			
		case 14:
			overlaySize = 0.92f;
			break;
			
		case 15:
			overlaySize = 0.925f;
			break;
			
		case 16:
			overlaySize = 0.93f;
			break;
			
		case 17:
			overlaySize = 0.935f;
			break;
			
		case 18:
			overlaySize = 0.94f;
			break;
			
		case 19:
			overlaySize = 0.945f;
			break;
			
		case 20:
			overlaySize = 0.95f;
			break;
			
		case 21:
			overlaySize = 0.95f;
			break;
			
		case 22:
			overlaySize = 0.95f;
			break;
			
		case 23:
			overlaySize = 0.95f;
			break;
			
		case 24:
			overlaySize = 0.95f;
			break;
			
		case 25:
			overlaySize = 0.95f;
			break;
			
		case 26:
			overlaySize = 0.95f;
			break;
			
		case 27:
			overlaySize = 0.95f;
			break;
			
		case 28:
			overlaySize = 0.95f;
			break;
			
		case 29:
			overlaySize = 0.95f;
			break;
			
		default:
			overlaySize = 0.9f;
			break;

		}
	}

	/// <summary>
	/// Freezing is on for levels 11, 12, 14, 15, 17-29 and any level outside 0-29; levels 0-10, 13
	/// and 16 never freeze.
	/// </summary>
	void setHookFreeze(){
		switch(CentralVariables.currentLevel){
				
		case 0:
			shouldFreezeHook = false;
			break;

		case 1:
			shouldFreezeHook = false;
			break;

		case 2:
			shouldFreezeHook = false;
			break;

		case 3:
			shouldFreezeHook = false;
			break;
			
		case 4:
			shouldFreezeHook = false;
			break;

		case 5:
			shouldFreezeHook = false;
			break;

		case 6:
			shouldFreezeHook = false;
			break;

		case 7:
			shouldFreezeHook = false;
			break;
			
		case 8:
			shouldFreezeHook = false;
			break;

		case 9:
			shouldFreezeHook = false;
			break;

		case 10:
			shouldFreezeHook = false;
			break;
			
		case 11:
			shouldFreezeHook = true;
			break;
			
		case 12:
			shouldFreezeHook = true;
			break;
			
		case 13:
			shouldFreezeHook = false;
			break;
			
		case 14:
			shouldFreezeHook = true;
			break;
			
		case 15:
			shouldFreezeHook = true;
			break;
			
		case 16:
			shouldFreezeHook = false;
			break;
			
		case 17:
			shouldFreezeHook = true;
			break;
			
		case 18:
			shouldFreezeHook = true;
			break;
			
		case 19:
			shouldFreezeHook = true;
			break;
			
		case 20:
			shouldFreezeHook = true;
			break;
			
		case 21:
			shouldFreezeHook = true;
			break;
			
		case 22:
			shouldFreezeHook = true;
			break;
			
		case 23:
			shouldFreezeHook = true;
			break;
			
		case 24:
			shouldFreezeHook = true;
			break;
			
		case 25:
			shouldFreezeHook = true;
			break;
			
		case 26:
			shouldFreezeHook = true;
			break;
			
		case 27:
			shouldFreezeHook = true;
			break;
			
		case 28:
			shouldFreezeHook = true;
			break;
			
		case 29:
			shouldFreezeHook = true;
			break;
			
		default:
			shouldFreezeHook = true;
			break;
		}
	}
	
	/// <summary>
	/// Restarts the needle at minHookSpeed and clears hookStopped; it doesn't touch hookFrozen,
	/// freezeAngle or runningTime.
	/// </summary>
	public void initValues(){
		hookSpeed = minHookSpeed;
		hookStopped = false;
	}

	/// <summary>
	/// Stores val only while the needle runs and the game isn't paused, then caps the stored value
	/// at 0.04. At the cap with overlaySize 0.95 the arc starts at 348.5. Negative values are kept
	/// as given.
	/// </summary>
	public void setAddonValue(float val){

		if (!hookStopped && !CentralVariables.isGamePause) {
			overlayAddonValue = val;
		}

		if(overlayAddonValue > 0.04f){
			overlayAddonValue = 0.04f;
		}
	}

	void Update(){
		// Rotation, the speed ramp, the arc redraw and the freeze timer advance only while the
		// hook is not stopped, paused or frozen.
		if (!hookStopped && !CentralVariables.isGamePause && !hookFrozen) {

			if(Input.GetKeyDown(KeyCode.Space)) {

				// Space passes y = 1, which is far below the height cutoff, so the key press
				// counts as a tap.
				detectTapWithPosition(1.0f);
			}

			if (Input.touchCount > 0)
			{
				Vector2 touchPos = Input.GetTouch(0).position;
				detectTapWithPosition(touchPos.y);
			}

			hook.transform.Rotate(0f, 0f, -hookSpeed*Time.deltaTime*50f);

			if (hookSpeed < maxHookSpeed) {
				hookSpeed += speedOverTimeRatio;
			}

			// Redrawn every frame so that addon changes from setAddonValue show at once; it uses
			// the same formula as Start.
			overlay.renderer.material.SetFloat ("_Cutoff", overlaySize + overlayAddonValue);

			float successStartAngle = 263.0f + (90.0f * (overlaySize + overlayAddonValue - 0.8f ) / 0.2f); 

			float fullAngle = 360.0f;
			
			float newAngle =  (successStartAngle + fullAngle) / 2.0f;
			perfectArea.transform.localRotation = Quaternion.Euler (new Vector3 (0.0f, 0.0f, newAngle));

			runningTime += Time.deltaTime;
			// Once the timer has run out, a new angle between 20 and 160 is drawn every frame
			// until the freeze fires.
			if(runningTime >= hookFreezeTime && !hookFrozen){
				freezeAngle = Random.Range (minAngle, maxAngle);
			}
		}

		// This check sits outside the running block, so it is still evaluated after a tap has
		// stopped the needle.
		if (shouldFreezeHook && freezeAngle > 0) {
			if (hook.transform.localRotation.eulerAngles.z > minAngle) {
				// The freeze fires when the needle is between 20 degrees and the drawn angle. It
				// ends the round as a failure, stops the needle, takes away a hook and starts the
				// ice display; hookFrozen stops it from firing again.
				if (hook.transform.localRotation.eulerAngles.z < freezeAngle && !hookFrozen) {
					hookFrozen = true;
					CentralVariables.isGameOver = true;
					CentralVariables.gameSuccess = false;
					hookStopped = true;

					HookTimerManager.Instance ().decreaseHook ();
					freezeHook ();
				}
			}
		}
	}

	/// <summary>
	/// Unity touch y counts up from the bottom, and Screen.height*5/6 uses integer math (900 for a
	/// height of 1080), so touches in the top sixth are ignored. Taps are also ignored while
	/// underwater.
	/// </summary>
	void detectTapWithPosition(float positionY){
		if(!CentralVariables.isUnderWater  && positionY < Screen.height*5/6){
			
			hookStopped = true;
			// The needle stops at once, and grading happens 0.1 seconds later.
			Invoke("throwHook", 0.1f);
			
		}
	}
	/// <summary>
	/// Returns early when paused or out of hooks, leaving hookStopped set. Otherwise it plays the
	/// throw sound and grades the needle's z angle against the arc.
	/// </summary>
	void throwHook(){

		if (CentralVariables.isGamePause) {
			return;
		}

		if (CentralVariables.hooksLeft == 0 || CentralVariables.isGamePause) {
			return;
		}

		if (CentralVariables.currentLevel == 0) {
			CentralVariables.blockPause = true;
		}

		GameObject.FindGameObjectWithTag ("gameplaySoundManager").GetComponent<GamplaySoundsScript> ().playRopeThrowSound ();

		float hookAngle = hook.transform.eulerAngles.z;
		GameplayScript gameController = GameObject.FindGameObjectWithTag ("GameController").GetComponent <GameplayScript>();
		// Uses the same formula as the drawn arc, so the grade matches the arc the player sees.
		minSuccessAngle = 263.0f + (90.0f * (overlaySize + overlayAddonValue - 0.8f ) / 0.2f); 

		if (hookAngle > minSuccessAngle && hookAngle < maxSuccessAngle) {
			float newAngle =  (minSuccessAngle + maxSuccessAngle) / 2.0f;

			// Example: an arc start of 285.5 gives a midpoint of 322.75, so with
			// perfectAngleFactor 5 angles strictly between 317.75 and 327.75 are perfect and the
			// rest of the arc is a plain success.
			if(hookAngle < newAngle + perfectAngleFactor && hookAngle > newAngle - perfectAngleFactor){
				gameController.ThrowHookPerfect();
			} else {
				gameController.ThrowHookSuccess();
			}
			
		} else {
			gameController.ThrowHookMissed();
			
		}
		
	}
	
}
