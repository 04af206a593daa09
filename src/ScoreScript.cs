/*
 * Tracks the pot value for the current level and ends the round when too much of it is lost. Start
 * works out the pot from per-level crab weights and per-pound prices, publishes it as
 * CentralVariables.potValue, and sets the loss threshold to half of it. Other code calls
 * decreaseScore with a number of hits; each hit subtracts the value of one randomly chosen crab
 * and publishes the new pot. The call also reports when the pot first falls under one of three
 * bands. Below the threshold it breaks the rope, marks the game as failed, removes one hook and
 * starts the camera's return above water.
 */
using UnityEngine;


public class ScoreScript : MonoBehaviour {
	
	/// <summary>
	/// Broken as soon as the pot falls below initialValue.
	/// </summary>
	public UW_RopeRenderer rope;
	
	private int scoreValue;			//This holds the score value
	private int initialValue;		//The game is lost when the score drops below this value
	
	/// <summary>
	/// Once set, later hits subtract nothing, but every later call to decreaseScore still asks
	/// GameplayScript to move the camera back above water.
	/// </summary>
	private bool gameOver;
	
	/// <summary>
	/// Makes sure this instance removes at most one hook, however many times the loss branch runs.
	/// </summary>
	private bool hookLost;
	
	/// <summary>
	/// One-shot flags, one for each band at 1.6, 1.4 and 1.2 times initialValue, so each band is
	/// reported only the first time the pot falls under it.
	/// </summary>
	private bool check1;
	private bool check2;
	private bool check3;

	// Use this for initialization
	void Start () {		
		// initScore has to run first, because both lines below read the scoreValue it sets.
		initScore();
		
		// Integer division rounds down: a pot of 1001 gives a threshold of 500, so the round is
		// lost once less than about half of the starting pot is left.
		initialValue = scoreValue / 2;
		
		CentralVariables.potValue = scoreValue;
	}
	
	
	/// <summary>
	/// Init the total value of the pot
	/// </summary>
	private void initScore(){
		// The locals start at 0, so the default branch below publishes zero for every species'
		// value.
		float valueGoldKing = 0, valueBlueKing = 0, valueRedKing = 0, valueBairdi = 0, valueSnow = 0;
		
		// Levels 0 to 6 use only gold, blue and red king, levels 7 to 13 only bairdi, and levels
		// 14 to 20 only snow; any other level gets a flat pot of 500.
		switch(CentralVariables.currentLevel){
			// Only this level also writes its weights into the CentralConstants *_CURRENT_WEIGHT
			// fields; the other levels multiply literal weights and leave those fields unchanged.
			case 0:
				CentralConstants.CrabsData.GOLD_KING_CURRENT_WEIGHT = 80;
				CentralConstants.CrabsData.BLUE_KING_CURRENT_WEIGHT = 10;
				CentralConstants.CrabsData.RED_KING_CURRENT_WEIGHT = 10;
				CentralConstants.CrabsData.BAIRDI_CURRENT_WEIGHT = 0;
				CentralConstants.CrabsData.SNOW_CURRENT_WEIGHT = 0;
				
				// Each species value is its weight times the per-pound price from crabsValuePerLB,
				// keyed by the CRABS enum; for example, 80 at a price of 10 would give 800.
				valueGoldKing = CentralConstants.CrabsData.GOLD_KING_CURRENT_WEIGHT * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.GOLD_KING];
				valueBlueKing = CentralConstants.CrabsData.BLUE_KING_CURRENT_WEIGHT * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.BLUE_KING];
				valueRedKing = CentralConstants.CrabsData.RED_KING_CURRENT_WEIGHT * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.RED_KING];
				valueBairdi = CentralConstants.CrabsData.BAIRDI_CURRENT_WEIGHT * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.BAIRDI];
				valueSnow = CentralConstants.CrabsData.SNOW_CURRENT_WEIGHT * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.SNOW];
				
				// The sum is a float; Mathf.RoundToInt rounds it to the nearest int, and a value
				// ending in .5 goes to the even neighbour.
				scoreValue = Mathf.RoundToInt( valueGoldKing + valueBlueKing + valueRedKing + valueBairdi + valueSnow);
				break;
			case 1:
				// Same formula as level 0, but with literal weights: more gold, blue and red king
				// than on level 0.
				valueGoldKing = 90 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.GOLD_KING];
				valueBlueKing =  20 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.BLUE_KING];
				valueRedKing =  20 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.RED_KING];
				valueBairdi =  0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.BAIRDI];
				valueSnow = 0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.SNOW];
				
				scoreValue =  Mathf.RoundToInt( valueGoldKing + valueBlueKing + valueRedKing + valueBairdi + valueSnow);
				break;
			case 2:
				valueGoldKing = 100 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.GOLD_KING];
				valueBlueKing =  35 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.BLUE_KING];
				valueRedKing =  25 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.RED_KING];
				valueBairdi =  0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.BAIRDI];
				valueSnow = 0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.SNOW];
				
				scoreValue =  Mathf.RoundToInt (valueGoldKing + valueBlueKing + valueRedKing + valueBairdi + valueSnow);
				break;
			case 3:
				valueGoldKing = 105 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.GOLD_KING];
				valueBlueKing =  45 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.BLUE_KING];
				valueRedKing =  40 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.RED_KING];
				valueBairdi =  0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.BAIRDI];
				valueSnow = 0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.SNOW];
				
				scoreValue = Mathf.RoundToInt( valueGoldKing + valueBlueKing + valueRedKing + valueBairdi + valueSnow);
				break;
			case 4:
				valueGoldKing = 110 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.GOLD_KING];
				valueBlueKing =  60 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.BLUE_KING];
				valueRedKing =  50 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.RED_KING];
				valueBairdi =  0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.BAIRDI];
				valueSnow = 0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.SNOW];
				
				scoreValue = Mathf.RoundToInt( valueGoldKing + valueBlueKing + valueRedKing + valueBairdi + valueSnow);
				break;
			case 5:
				valueGoldKing = 115 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.GOLD_KING];
				valueBlueKing =  75 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.BLUE_KING];
				valueRedKing =  60 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.RED_KING];
				valueBairdi =  0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.BAIRDI];
				valueSnow = 0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.SNOW];
				
				scoreValue = Mathf.RoundToInt( valueGoldKing + valueBlueKing + valueRedKing + valueBairdi + valueSnow);
				break;
			case 6:
				valueGoldKing = 120 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.GOLD_KING];
				valueBlueKing =  85 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.BLUE_KING];
				valueRedKing =  75 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.RED_KING];
				valueBairdi =  0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.BAIRDI];
				valueSnow = 0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.SNOW];
				
				scoreValue = Mathf.RoundToInt( valueGoldKing + valueBlueKing + valueRedKing + valueBairdi + valueSnow);
				break;
			case 7:
				// The zero weights leave the unused species at 0, so only bairdi adds to the pot
				// here, and the per-species values published below show only bairdi.
				valueGoldKing = 0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.GOLD_KING];
				valueBlueKing =  0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.BLUE_KING];
				valueRedKing =  0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.RED_KING];
				valueBairdi =  400 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.BAIRDI];
				valueSnow = 0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.SNOW];
				
				scoreValue = Mathf.RoundToInt( valueGoldKing + valueBlueKing + valueRedKing + valueBairdi + valueSnow);
				break;
			case 8:
				valueGoldKing = 0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.GOLD_KING];
				valueBlueKing =  0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.BLUE_KING];
				valueRedKing =  0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.RED_KING];
				valueBairdi =  450 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.BAIRDI];
				valueSnow = 0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.SNOW];
				
				scoreValue = Mathf.RoundToInt( valueGoldKing + valueBlueKing + valueRedKing + valueBairdi + valueSnow);
				break;
			case 9:
				valueGoldKing = 0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.GOLD_KING];
				valueBlueKing =  0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.BLUE_KING];
				valueRedKing =  0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.RED_KING];
				valueBairdi =  500 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.BAIRDI];
				valueSnow = 0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.SNOW];
				
				scoreValue = Mathf.RoundToInt( valueGoldKing + valueBlueKing + valueRedKing + valueBairdi + valueSnow);
				break;
			case 10:
				valueGoldKing = 0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.GOLD_KING];
				valueBlueKing =  0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.BLUE_KING];
				valueRedKing =  0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.RED_KING];
				valueBairdi =  550 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.BAIRDI];
				valueSnow = 0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.SNOW];
				
				scoreValue = Mathf.RoundToInt( valueGoldKing + valueBlueKing + valueRedKing + valueBairdi + valueSnow);
				break;
			case 11:
				valueGoldKing = 0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.GOLD_KING];
				valueBlueKing =  0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.BLUE_KING];
				valueRedKing =  0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.RED_KING];
				valueBairdi =  600 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.BAIRDI];
				valueSnow = 0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.SNOW];
				
				scoreValue = Mathf.RoundToInt( valueGoldKing + valueBlueKing + valueRedKing + valueBairdi + valueSnow);
				break;
			case 12:
				valueGoldKing = 0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.GOLD_KING];
				valueBlueKing =  0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.BLUE_KING];
				valueRedKing =  0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.RED_KING];
				valueBairdi =  650 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.BAIRDI];
				valueSnow = 0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.SNOW];
				
				scoreValue = Mathf.RoundToInt( valueGoldKing + valueBlueKing + valueRedKing + valueBairdi + valueSnow);
				break;
			case 13:
				valueGoldKing = 0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.GOLD_KING];
				valueBlueKing =  0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.BLUE_KING];
				valueRedKing =  0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.RED_KING];
				valueBairdi =  700 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.BAIRDI];
				valueSnow = 0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.SNOW];
				
				scoreValue = Mathf.RoundToInt( valueGoldKing + valueBlueKing + valueRedKing + valueBairdi + valueSnow);
				break;
			case 14:
				valueGoldKing = 0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.GOLD_KING];
				valueBlueKing =  0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.BLUE_KING];
				valueRedKing =  0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.RED_KING];
				valueBairdi =  0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.BAIRDI];
				// From here on only snow adds to the pot, with its weight rising through levels 14
				// to 20.
				valueSnow = 625 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.SNOW];
				
				scoreValue =  Mathf.RoundToInt (valueGoldKing + valueBlueKing + valueRedKing + valueBairdi + valueSnow);
				break;
			case 15:
				valueGoldKing = 0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.GOLD_KING];
				valueBlueKing =  0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.BLUE_KING];
				valueRedKing =  0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.RED_KING];
				valueBairdi =  0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.BAIRDI];
				valueSnow = 650 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.SNOW];
				
				scoreValue =  Mathf.RoundToInt (valueGoldKing + valueBlueKing + valueRedKing + valueBairdi + valueSnow);
				break;
			case 16:
				valueGoldKing = 0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.GOLD_KING];
				valueBlueKing =  0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.BLUE_KING];
				valueRedKing =  0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.RED_KING];
				valueBairdi =  0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.BAIRDI];
				valueSnow = 675 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.SNOW];
				
				scoreValue = Mathf.RoundToInt( valueGoldKing + valueBlueKing + valueRedKing + valueBairdi + valueSnow);
				break;
			case 17:
				valueGoldKing = 0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.GOLD_KING];
				valueBlueKing =  0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.BLUE_KING];
				valueRedKing =  0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.RED_KING];
				valueBairdi =  0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.BAIRDI];
				valueSnow = 725 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.SNOW];
				
				scoreValue =  Mathf.RoundToInt (valueGoldKing + valueBlueKing + valueRedKing + valueBairdi + valueSnow);
				break;
			case 18:
				valueGoldKing = 0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.GOLD_KING];
				valueBlueKing =  0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.BLUE_KING];
				valueRedKing =  0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.RED_KING];
				valueBairdi =  0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.BAIRDI];
				valueSnow = 750 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.SNOW];
				
				scoreValue =  Mathf.RoundToInt (valueGoldKing + valueBlueKing + valueRedKing + valueBairdi + valueSnow);
				break;
			case 19:
				valueGoldKing = 0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.GOLD_KING];
				valueBlueKing =  0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.BLUE_KING];
				valueRedKing =  0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.RED_KING];
				valueBairdi =  0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.BAIRDI];
				valueSnow = 775 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.SNOW];
				
				scoreValue =  Mathf.RoundToInt (valueGoldKing + valueBlueKing + valueRedKing + valueBairdi + valueSnow);
				break;
			case 20:
				valueGoldKing = 0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.GOLD_KING];
				valueBlueKing =  0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.BLUE_KING];
				valueRedKing =  0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.RED_KING];
				valueBairdi =  0 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.BAIRDI];
				valueSnow = 800 * CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.SNOW];
				
				scoreValue =  Mathf.RoundToInt (valueGoldKing + valueBlueKing + valueRedKing + valueBairdi + valueSnow);
				break;
			default:
				// With this pot, Start sets initialValue to 250.
				scoreValue = 500;
				break;
		}
		
		// Published after the switch so other code can read what each species adds to the pot; in
		// the default case all five are 0.
		CentralVariables.goldCrabValue = valueGoldKing;
		CentralVariables.blueCrabValue = valueBlueKing;
		CentralVariables.redCrabValue = valueRedKing;
		CentralVariables.bairdiCrabValue = valueBairdi;
		CentralVariables.snowCrabValue = valueSnow;
		
	}
	
	
	/// <summary>
	/// Decreases the score value
	/// </summary>
	/// <param name='value'>
	/// Value.
	/// </param>
	public int decreaseScore(int value){
		int changeFadingCrabs = 0;
		
		if (!gameOver){
			// Each loop pass repeats the gameOver check, so if the round is lost partway through,
			// the remaining passes subtract nothing more.
			for (int i=0;i<value;i++){
				int decval = selectRandomCrabValue();
				
				if (!gameOver){
					scoreValue = scoreValue - decval;
					CentralVariables.potValue = scoreValue;
					
					// The bitwise OR keeps a 1 once any hit in this call has crossed a new band.
					changeFadingCrabs |= setFadingCrabs();
					// Asks GameplayScript to flash the pot display red on every single
					// subtraction, not once per call.
					gameObject.GetComponent<GameplayScript>().glowPotValueToRed();
				}
				
				// The test is strict: with a threshold of 500, a pot of exactly 500 keeps the game
				// going and 499 ends it.
				if (scoreValue < initialValue){
					rope.breakRope();
					CentralVariables.gameSuccess = false;
					gameOver = true;
					// Forces the result to 1, so the caller also reacts to the loss.
					changeFadingCrabs = 1;
					loseHook();
				}
			}
		}
		
		// This runs on every call once the game is over, including calls that come after the
		// losing one.
		if (gameOver){
				gameObject.GetComponent<GameplayScript>().delayAnimateCameraToAboveWater();
		}
		
		return changeFadingCrabs;
	}
	
	
		
	/// <summary>
	/// The hookLost flag limits this to a single decreaseHook call on the HookTimerManager
	/// singleton per instance.
	/// </summary>
	private void loseHook(){
		if (!hookLost){
			HookTimerManager.Instance().decreaseHook();
			hookLost = true;
		}
	}
	
	/// <summary>
	///return 1 if game must change to new fishes
	/// </summary>
	private int setFadingCrabs(){
		int result = 0;
		
		// scoreValue is promoted to float for the compare against the scaled threshold.
		if (scoreValue < initialValue * 1.6f && !check1){
			result = 1;
			check1 = true;
		}
		
		if (scoreValue < initialValue * 1.4f && !check2){
			result = 1;
			check2 = true;
		}
		
		if (scoreValue < initialValue * 1.2f && !check3){
			result = 1;
			check3 = true;
		}
		
		return result;
	}
	
	
	/// <summary>
	/// Picks a crab index for the current level and returns that crab's weight times its per-pound
	/// price as an int; the index is cast to the CRABS enum for both lookups.
	/// </summary>
	private int selectRandomCrabValue(){
		int crabIndex = 0;
		
		if (CentralVariables.currentLevel < 7){
			// The int overload gives 0 to 99: 0 to 79 chooses index 0 (80%), 80 to 89 index 1
			// (10%), and 90 to 99 index 2 (10%).
			int randVal = Random.Range(0, 100);
			
			if (randVal < 80){			
				crabIndex = 0;
			} else if (randVal < 90){
				crabIndex = 1;
			} else if (randVal < 100){
				crabIndex = 2;
			}
		} else if (CentralVariables.currentLevel < 14){
			crabIndex = 3;
		} else if (CentralVariables.currentLevel < CentralConstants.totalLevels){
			crabIndex = 4;
		}
		
		// The cast drops the fraction: a product of 12.7 becomes 12.
		int crabValue = (int)(CentralConstants.CrabsData.crabsWeight[(CentralConstants.CrabsData.CRABS)crabIndex] *  CentralConstants.CrabsData.crabsValuePerLB[(CentralConstants.CrabsData.CRABS)crabIndex]) ;
		
		// Levels 7 up to totalLevels minus 1 double the value, for example 12 becomes 24; lower
		// levels keep it as it is.
		if (CentralVariables.currentLevel < 7){
			
		} else if (CentralVariables.currentLevel < 14){
			crabValue = crabValue*2;
		} else if (CentralVariables.currentLevel < CentralConstants.totalLevels){
			crabValue = crabValue*2;
		}
		
		return crabValue;
	}
	
}
