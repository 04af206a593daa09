/*
 * When the panel starts, shows the shared coin balance with thousands separators.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelFailPanel : MonoBehaviour {

	public Text balanceValue;

	void Start () {
		balanceValue.text = "$"+ string.Format("{0:#,###0}",CentralVariables.coinsValue);
	}

}
