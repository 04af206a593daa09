using UnityEngine;
using UnityEngine.UI;

public class MarketMenuScript : MonoBehaviour {

	public Text marketTotalCoins;

	// Update is called once per frame
	void Update () {
		// Polled every frame so that balance changes made from any panel show up.
		marketTotalCoins.text = CentralVariables.coinsValue + "";
	}
}
