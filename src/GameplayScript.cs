/*
 * Runs one round of the gameplay scene. It resets the shared static flags in CentralVariables when
 * the scene loads. It then shows an intro, tutorial or no-hooks panel that pauses play, and timed
 * Invoke calls resume it later. Public methods react to a throw's outcome: a hit attaches the buoy
 * to the deckhand, the camera goes under water, and the move back above water sets isGameOver.
 * When that camera move ends, the success or fail panel is chosen. Round starts and result panels
 * also drive an interstitial ad through the static MoPubAndroidManager state.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameplayScript : MonoBehaviour {
	public CameraScript gameCamera;

	public AW_DeckHandScript deckHand;
	public AW_JacketScript jacket;

	public GameObject meter;
	public GameObject bouy;

	public GameObject panelLevelSuccess;
	public GameObject panelLevelFail;
	public GameObject panelHookFrozen;
	public GameObject panelWrongHookThrow;
	public GameObject panelNoHooksLeft;

	public GameObject panelTutorialAboveWater;
	public GameObject panelTutorialUnderWater;
	public GameObject panelLevelIntro;
	public GameObject panelRecommendedItems;

	public GameObject perfectText;

	/// <summary>
	/// Makes startGame run only once per scene instance, even if returnFromRecommendedPanel is
	/// called again.
	/// </summary>
	bool isGameStarted;

	/// <summary>
	/// Set while a timed intro or tutorial panel holds the game paused. The resume methods act only
	/// while it is true, so a late Invoke after an earlier dismissal does nothing.
	/// </summary>
	bool isTutorial;
	/// <summary>
	/// Unlike isTutorial, stays true for the whole round, so the under water tutorial panel appears
	/// later in the same round.
	/// </summary>
	bool isTutorialRound;

	/// <summary>
	/// Armed by requestMopubAd once enough turns have passed, and cleared by showMopubAd after its
	/// first call.
	/// </summary>
	bool shouldShowMopubAd;
	/// <summary>
	/// CentralVariables fields are static and outlive scene loads, so the flags from the previous
	/// round are cleared here before any Start or Update runs.
	/// </summary>
	void Awake()
	{
		CentralVariables.blockPause = false;
		CentralVariables.isGameOver = false;
		CentralVariables.isGamePause = false;
		CentralVariables.gameSuccess = false;
		CentralVariables.isUnderWater = false;
		CentralVariables.isPerfectThrow = false;
	}

	void Start()
	{
		// Start tests for fewer than 3 hooks, while startGame tests for exactly 0. With 1 or 2
		// hooks the no-hooks panel still appears when the scene starts.
		if (CentralVariables.hooksLeft < 3)
		{
			panelRecommendedItems.SetActive (false);
			panelNoHooksLeft.SetActive (true);
			CentralVariables.isGamePause = true;
		}
	}

	void startGame()
	{
		if (CentralVariables.hooksLeft == 0) {
			panelRecommendedItems.SetActive (false);
			panelNoHooksLeft.SetActive (true);
			CentralVariables.isGamePause = true;
		} else if(CentralVariables.currentLevel == 0 && CentralVariables.currentSeason == 0 && CentralVariables.tutorialCount < 3) {
			CentralVariables.tutorialCount++;
			CentralVariables.isGamePause = true;
			isTutorial = true;
			isTutorialRound = true;
			panelTutorialAboveWater.SetActive (true);
			Invoke ("resumeFromTutorial", 5.0f);
		} else {
			CentralVariables.isGamePause = true;
			isTutorial = true;
			panelLevelIntro.SetActive (true);
			// Levels count from zero, so currentLevel 0 shows "Day 1".
			dayNumber.text = "Day "+(CentralVariables.currentLevel+1);
			Invoke ("resumeFromIntro", 1.0f);
		}
		// Runs on every branch, including the no-hooks one, so the ad turn check is made at each
		// round start.
		requestMopubAd ();
	}

	public void returnFromRecommendedPanel()
	{
		if(!isGameStarted)
		{
			isGameStarted = true;
			startGame ();
		}
	}

	void resumeFromIntro()
	{
		if (isTutorial) {
			isTutorial = false;
			CentralVariables.blockPause = false;
			CentralVariables.isGamePause = false;
			panelLevelIntro.SetActive (false);
		}
	}

	public void resumeFromTutorialAfterDelay()
	{
		Invoke ("resumeFromTutorial", 0.2f);
	}

	void resumeFromTutorial()
	{
		// Hides both tutorial panels, so the same method dismisses the above water and the under
		// water one.
		if (isTutorial && CentralVariables.currentLevel == 0) {
			isTutorial = false;
			CentralVariables.blockPause = false;
			CentralVariables.isGamePause = false;
			panelTutorialAboveWater.SetActive (false);
			panelTutorialUnderWater.SetActive (false);
		}
	}

	void goToMainMenu()
	{
		Application.LoadLevel ("MenuScene");	
	}

	public Text potText;
	public Text potValue;
	public Text hooksValue;
	public Text dayNumber;
	/// <summary>
	/// Refreshes the HUD each frame until game over, so the last values stay on screen behind the
	/// result panels.
	/// </summary>
	void LateUpdate () 
	{
		if (!CentralVariables.isGameOver) 
		{
			potValue.text = string.Empty + CentralVariables.potValue;
			// Hook counts of 5000 or more show as infinite: 4999 shows "4999 Hooks", 5000 shows "∞
			// Hooks".
			if (CentralVariables.hooksLeft < 5000) {
				hooksValue.text = string.Empty + CentralVariables.hooksLeft + " Hooks";
			} else {
				hooksValue.text = "∞ Hooks";
			}
		}
		if(CentralVariables.shouldShowLoadedAd && MoPubAndroidManager.INTERSTITIAL_AD_STATE == MoPubAndroidManager.INTERSTITIAL_STATES.INTERSTITIAL_STATE_SUCCEEDED)
		{
			// Cleared before showing so a loaded ad that was deferred by showMopubAd is shown only
			// once.
			CentralVariables.shouldShowLoadedAd = false;
			showLoadedMopubAd ();	
		}
	
	}

	//Hook Throw Functions
	public void ThrowHookSuccess()
	{
		jacket.playAnimation ();
		deckHand.playSuccessAnimation ();
		if(CentralVariables.hookBouyLastLevel < CentralVariables.currentLevel)
		{
			CentralVariables.firstThrowSuccessCount++; 
		}
		CentralVariables.hookBouyLastLevel  = CentralVariables.currentLevel;
		makeBouyDeckhandChild ();
	}
	public void ThrowHookPerfect()
	{
		perfectText.SetActive (true);
		jacket.playAnimation ();
		deckHand.playPerfectAnimation ();
		if(CentralVariables.hookBouyLastLevel < CentralVariables.currentLevel)
		{
			CentralVariables.firstThrowSuccessCount++; 
		}
		CentralVariables.isPerfectThrow = true;
		CentralVariables.hookBouyLastLevel = CentralVariables.currentLevel;
		makeBouyDeckhandChild ();

	}

	public void ThrowHookMissed()
	{
		// A miss costs a hook, counts a turn toward the ad threshold and blocks pausing. It also
		// resets the first-throw streak and marks this level as already thrown, so a later hit
		// here does not count.
		CentralVariables.turnCount++;
		HookTimerManager.Instance ().decreaseHook ();
		CentralVariables.blockPause = true;
		jacket.playAnimation ();
		deckHand.playMissedAnimation ();
		CentralVariables.firstThrowSuccessCount = 0;
		CentralVariables.hookBouyLastLevel  = CentralVariables.currentLevel;
	}

	//When bouy is to react after animation in air, Sometime bouy is off the screen wile it reacts,
	//So we make bouy as deckhand child while we make bouy invisible during reaction animation in air
	public void makeBouyDeckhandChild()
	{
		// Disables the buoy's own script and any iTween so neither moves it away from the fixed
		// offset it takes under the deckhand.
		bouy.transform.SetParent(deckHand.gameObject.transform);
		bouy.GetComponent<AW_BouyScript> ().enabled = false;
		iTween bouyTween = bouy.GetComponent<iTween> ();
		if (bouyTween) {
			bouyTween.enabled = false;
		}
		bouy.transform.localPosition = new Vector3 (5.2f, -2.8f, 0);
	}

	public void delayAnimateCameraToUnderWater()
	{
		// A perfect throw sets the buoy on fire before the one second wait for the camera move.
		if(CentralVariables.isPerfectThrow)
		{
			bouy.GetComponent<AW_BouyScript> ().setBouyOnFire ();
		}
		Invoke ("AnimateCameraToUnderWater", 1.0f);	
	}

	public void AnimateCameraToUnderWater()
	{
		perfectText.SetActive (false);
		GameObject.FindGameObjectWithTag ("gameplaySoundManager").GetComponent<GamplaySoundsScript> ().switchToUnderWaterSound ();
		gameCamera.moveCameraToUnderWater ();
		CentralVariables.isUnderWater = true;
		// Shown on the rounds whose start showed the above water panel; tutorialCount is not
		// incremented here, so the above and under water panels share one count.
		if(isTutorialRound) {
			isTutorial = true;
			CentralVariables.isGamePause = true;
			panelTutorialUnderWater.SetActive (true);
			Invoke ("resumeFromTutorial", 5.0f);
		}
	}

	public void delayAnimateCameraToAboveWater()
	{
		CentralVariables.blockPause = true;
		Invoke ("AnimateCameraToAboveWater", 1.0f);	
	}

	public void AnimateCameraToAboveWater()
	{
		// Keeps the move above water to once per round; isGameOver set below also stops the HUD
		// refresh and glowPotValueToRed.
		if(CentralVariables.isGameOver)
		{
			return;
		}
		CentralVariables.blockPause = true;
		CentralVariables.isUnderWater = false;
		CentralVariables.isGameOver = true;
		GameObject.FindGameObjectWithTag ("gameplaySoundManager").GetComponent<GamplaySoundsScript> ().switchToAboveWaterSound ();
		GameObject.FindGameObjectWithTag ("gameplaySoundManager").GetComponent<GamplaySoundsScript> ().stopSounds ();
		gameCamera.moveCameraToAboveWater ();
		meter.SetActive (false);
		bouy.SetActive (false);
		deckHand.setDeckHandIdle ();
	}

	//On Camera animation complete. Game Success animation done here Perfect and Normal
	public void AboveWaterAnimationComplete()
	{
		GameObject.FindGameObjectWithTag ("gameplaySoundManager").GetComponent<GamplaySoundsScript> ().stopSounds ();
		if(CentralVariables.gameSuccess)
		{
			// Both achievement checks run before showSuccessPanel raises currentLevel, so they see
			// the level just played.
			checkHookThrowAchievements ();
			checkNoCrabLostAchievements ();
			Invoke ("showSuccessPanel", 0.5f);
		}
		else
		{
			Invoke ("showFailedPanel",0.5f);
		}
	}

	//When game pot is achived Pot value of gameplay turns red for short time 
	public void glowPotValueToRed()
	{
		if(CentralVariables.isGameOver)
		{
			return;
		}
		// Each call schedules its own reset to white 0.4 seconds later.
		potValue.color = new Color(1.0f,0.1f,0.1f,1.0f);
		potText.color = new Color(1.0f,0.1f,0.1f,1.0f);
		Invoke ("setPotValueToNormal", 0.4f);
	}
	void setPotValueToNormal()
	{
		potValue.color = new Color(1.0f,1.0f,1.0f,1.0f);
		potText.color = new Color(1.0f,1.0f,1.0f,1.0f);
	}


	public void showSuccessPanel()
	{
		// The level is raised before the save. The pot is added to userTotalEarnedCoins after that
		// save, and the new total is what gets posted to the leaderboard.
		CentralVariables.currentLevel++;
		CentralVariables.SaveToFile ();
		panelLevelSuccess.SetActive (true);
		GameObject.FindGameObjectWithTag ("gameplaySoundManager").GetComponent<GamplaySoundsScript> ().playGameSuccessSound ();
		CentralVariables.userTotalEarnedCoins += CentralVariables.potValue;
		GameObject.FindGameObjectWithTag ("GCManager").GetComponent<GCManager> ().PostScoreLeaderBoardScoreID (CentralVariables.userTotalEarnedCoins.ToString ());
	}

	public void showFailedPanel()
	{
		// Shows the recommended items on every fifth fail: the count runs 1 to 5, and at 5 it
		// resets to 0 and opens the panel.
		CentralVariables.recommendedShowCount ++;
		if(CentralVariables.recommendedShowCount > 4)
		{
			CentralVariables.recommendedShowCount = 0;
			panelRecommendedItems.SetActive (true);
			panelRecommendedItems.GetComponent<RecommendedManager> ().selectRecommendedItems ();
		}
		panelLevelFail.SetActive (true);
		showMopubAd ();

	}

	public void showHookFrozenPanel()
	{
		panelHookFrozen.SetActive(true);
		showMopubAd ();
	}
	public void showWrongHookPanel()
	{
		panelWrongHookThrow.SetActive (true);
		showMopubAd ();
	}


	void checkHookThrowAchievements()
	{
		// Unlocks only at exactly 3, 5 or 7; at most one unlock per call, and a streak above 7
		// unlocks nothing here.
		if(CentralVariables.firstThrowSuccessCount == 3)
		{
			GameObject.FindGameObjectWithTag("GCManager").GetComponent<GCManager>().UnlockAchivement(CentralConstants.hookLatch_3_turns_Android);
		}
		else if(CentralVariables.firstThrowSuccessCount == 5)
		{
			GameObject.FindGameObjectWithTag("GCManager").GetComponent<GCManager>().UnlockAchivement(CentralConstants.hookLatch_5_turns_Android);
		}
		else if(CentralVariables.firstThrowSuccessCount == 7)
		{
			GameObject.FindGameObjectWithTag("GCManager").GetComponent<GCManager>().UnlockAchivement(CentralConstants.hookLatch_7_turns_Android);
		}
		CentralVariables.SaveToFile ();


	}

	void checkNoCrabLostAchievements()
	{
		// The no-crab streak counts only from level 8 upward. A lost crab, or a level below 8,
		// resets it and records the level.
		if(CentralVariables.isCrabLost || CentralVariables.currentLevel < 8)
		{
			CentralVariables.noCrabsLostLevelCount = 0;
			CentralVariables.noCrabsLostLastLevel = CentralVariables.currentLevel;
		}
		else
		{
			// Same once-per-level guard as the throw streak, so replaying a level does not raise
			// the count.
			if (CentralVariables.noCrabsLostLastLevel < CentralVariables.currentLevel) {
				CentralVariables.noCrabsLostLevelCount++;
			}
			CentralVariables.noCrabsLostLastLevel = CentralVariables.currentLevel;
			if(CentralVariables.noCrabsLostLevelCount == 1)
			{
				GameObject.FindGameObjectWithTag("GCManager").GetComponent<GCManager>().UnlockAchivement(CentralConstants.noCrabLost_1_Level_Android);
			}
			else if(CentralVariables.noCrabsLostLevelCount == 3)
			{
				GameObject.FindGameObjectWithTag("GCManager").GetComponent<GCManager>().UnlockAchivement(CentralConstants.noCrabLost_3_Level_Android);
			}
			else if(CentralVariables.noCrabsLostLevelCount == 5)
			{
				GameObject.FindGameObjectWithTag("GCManager").GetComponent<GCManager>().UnlockAchivement(CentralConstants.noCrabLost_5_Level_Android);
			}
		}
	}

	void requestMopubAd()
	{
		// Arms the ad once turnCount reaches totalTurns minus 1, for example turn 4 of 5. A
		// request goes out only if no ad is loaded or loading.
		if (CentralVariables.turnCount >= CentralVariables.totalTurns - 1) {
			shouldShowMopubAd = true;
			if(MoPubAndroidManager.INTERSTITIAL_AD_STATE != MoPubAndroidManager.INTERSTITIAL_STATES.INTERSTITIAL_STATE_SUCCEEDED && MoPubAndroidManager.INTERSTITIAL_AD_STATE != MoPubAndroidManager.INTERSTITIAL_STATES.INTERSTITIAL_STATE_TRYING_TO_LOAD)
			{
				MoPubAndroid.requestInterstitalAd (CentralConstants.MOPUB_ID_ANDROID);
				MoPubAndroidManager.INTERSTITIAL_AD_STATE = MoPubAndroidManager.INTERSTITIAL_STATES.INTERSTITIAL_STATE_TRYING_TO_LOAD;
			}
		}
	}

	void showLoadedMopubAd()
	{
		MoPubAndroid.showInterstitalAd ();
		// Marking the state as failed after showing makes the next request path load a fresh ad.
		MoPubAndroidManager.INTERSTITIAL_AD_STATE = MoPubAndroidManager.INTERSTITIAL_STATES.INTERSTITIAL_STATE_FAILED;
	}


	void showMopubAd()
	{
		// A loaded ad is shown now. Otherwise LateUpdate is told to show it as soon as it loads,
		// and a new request is sent first if none is in progress.
		if(shouldShowMopubAd)
		{
			if(MoPubAndroidManager.INTERSTITIAL_AD_STATE == MoPubAndroidManager.INTERSTITIAL_STATES.INTERSTITIAL_STATE_SUCCEEDED)
			{
				showLoadedMopubAd ();
			}
			else if(MoPubAndroidManager.INTERSTITIAL_AD_STATE == MoPubAndroidManager.INTERSTITIAL_STATES.INTERSTITIAL_STATE_TRYING_TO_LOAD)
			{
				CentralVariables.shouldShowLoadedAd = true;
			}
			else
			{
				MoPubAndroid.requestInterstitalAd (CentralConstants.MOPUB_ID_ANDROID);
				MoPubAndroidManager.INTERSTITIAL_AD_STATE = MoPubAndroidManager.INTERSTITIAL_STATES.INTERSTITIAL_STATE_TRYING_TO_LOAD;
				CentralVariables.shouldShowLoadedAd = true;
			}
		}
		// Resets the turn count when armed, whether the ad was shown now or deferred to
		// LateUpdate.
		if (shouldShowMopubAd) {
			CentralVariables.turnCount = 0;
			shouldShowMopubAd = false;
		}
	}

}
