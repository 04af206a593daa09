/*
 * Each frame in LateUpdate, refreshes the hook count, the hook timer text and the coin total, and
 * shows an infinity sign once hooks reach 5000.
 */
using UnityEngine;
using UnityEngine.UI;

public class HooksMenuController : MonoBehaviour {

	public Text hooksCount, currentTime, totalCoins;

	void LateUpdate () {
		hooksCount.text = CentralVariables.hooksLeft.ToString ();
		if (CentralVariables.hooksLeft >= 5000) {
			hooksCount.fontSize = 72;
			hooksCount.text = "∞";
		}
		currentTime.text = HookTimerManager.Instance().leftHookTime ();
		totalCoins.text = CentralVariables.coinsValue.ToString ();
	}
}
