/*
 * In Awake, loads saved state, then sets up crab data and the hook timer, then loads MenuScene
 * asynchronously.
 */
using UnityEngine;

public class StartGameScript : MonoBehaviour {
	
	// Use this for initialization
	void Awake () {
		CentralVariables.LoadFromFile ();
		CentralConstants.CrabsData.initWeight ();
		CentralConstants.CrabsData.initValuePerLB ();
		HookTimerManager.Instance ().initHookTimeManager ();
		Application.LoadLevelAsync ("MenuScene");
	}
}
