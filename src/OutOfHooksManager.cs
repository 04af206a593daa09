/*
 * Shop panel for when the player runs out of hooks. It trades shared coins for one of three hook
 * packs and briefly shows a success dialog or an out-of-coins dialog, each hidden again by a
 * delayed Invoke. After every purchase attempt it syncs the hook timer and saves. Closing resumes
 * play if hooks remain; otherwise it returns to the menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class OutOfHooksManager : MonoBehaviour {
	public Text totalCoinsText;
	public GameObject outOfCoinsDialog;
	public GameObject hooksPurchased;
	
	/// <summary>
	/// Coin price of each pack, matched by number to the ID that purchaseHooks receives.
	/// </summary>
	private int hooks_package_01_coins = 400;
	private int hooks_package_02_coins = 2000;
	private int hooks_package_03_coins = 30000;
	
	private int hooks_package_01_hooks = 5;
	private int hooks_package_02_hooks = 45;
	private int hooks_package_03_hooks = 5000;

	/// <summary>
	/// Refreshes the coin label every frame, so a purchase shows at once.
	/// </summary>
	void Update () {
		totalCoinsText.text = string.Empty+CentralVariables.coinsValue;
	}
	
	/// <summary>
	/// ID 1 to 3 picks a pack. For example, ID 2 with 2500 coins leaves 500 coins and adds 45
	/// hooks. Any other ID changes nothing but still syncs and saves.
	/// </summary>
	public void purchaseHooks(int ID){
		if(ID == 1){
			if(CentralVariables.coinsValue >= hooks_package_01_coins){
				CentralVariables.coinsValue  -= hooks_package_01_coins;
				CentralVariables.hooksLeft   += hooks_package_01_hooks;
				showHooksPurchasedDialog();
			}else{
				showOutOfCoinsDialog();
			}
		}else if(ID == 2){
			if(CentralVariables.coinsValue >= hooks_package_02_coins){
				CentralVariables.coinsValue  -= hooks_package_02_coins;
				CentralVariables.hooksLeft   += hooks_package_02_hooks;
				showHooksPurchasedDialog();
			}else{
				showOutOfCoinsDialog();
			}
		}else if(ID == 3){
			if(CentralVariables.coinsValue >= hooks_package_03_coins){
				CentralVariables.coinsValue  -= hooks_package_03_coins;
				CentralVariables.hooksLeft   += hooks_package_03_hooks;
				showHooksPurchasedDialog();
			}else{
				showOutOfCoinsDialog();
			}
		}
		HookTimerManager.Instance().syncHook();
		CentralVariables.SaveToFile();
	}
	
	public void close(){
		if(CentralVariables.hooksLeft > 0){
			CentralVariables.isGamePause = false;
			this.gameObject.SetActive(false);
		}else{
			Application.LoadLevel("MenuScene");
		}
	}
	
	void showHooksPurchasedDialog(){
		hooksPurchased.SetActive(true);
		Invoke ("hideHooksPurchasedDialog", 1f);
	}
	
	void hideHooksPurchasedDialog(){
		hooksPurchased.SetActive(false);
	}
	
	void showOutOfCoinsDialog(){
		outOfCoinsDialog.SetActive(true);
		Invoke ("hideOutOfCoinsDialog", 2f);
	}
	
	void hideOutOfCoinsDialog(){
		outOfCoinsDialog.SetActive(false);
	}
	
	public void buyCoins(){
		CentralVariables.showBankAtLoad = true;
		Application.LoadLevel("MenuScene");
	}
}
