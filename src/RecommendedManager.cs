/*
 * Offers upgrades between rounds. On every fourth panel start outside level 0, it recommends up to
 * three categories among rope, jacket, bait and gun, each at the tier after the current one in
 * CentralVariables. selectRecommendedItems removes categories already at their top tier, trims the
 * set to three, and lays out the slots. indexMap links each slot to its category for buyItem.
 * Buying charges coins only for an unowned tier, advances the shared tier, may set a bonus
 * percentage, and saves. Closing hands control back to GameplayScript.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecommendedManager : MonoBehaviour {

	//rope images
	public Sprite imageRope_02;
	public Sprite imageRope_03;
	/// <summary>
	/// Sprite and price of the next rope tier, filled by selectNextRopeToShow. The price stays 0
	/// when that tier is already owned; the panel shows this as Select, and purchaseRope accepts it
	/// without charge.
	/// </summary>
	Sprite selectedRopeImage;
	int selectedRopePrice;
	
	//jackets images
	public Sprite imageJacket_02;
	public Sprite imageJacket_03;
	public Sprite imageJacket_04;
	public Sprite imageJacket_05;
	/// <summary>
	/// Same role as the rope pair, for the next jacket tier.
	/// </summary>
	Sprite selectedJacketImage;
	int selectedJacketPrice;
	
	//baits images
	public Sprite imageBait_02;
	public Sprite imageBait_03;
	public Sprite imageBait_04;
	/// <summary>
	/// Same role as the rope pair, for the next bait tier.
	/// </summary>
	Sprite selectedBaitImage;
	int selectedBaitPrice;

	//gun images
	public Sprite imageGun_02;
	public Sprite imageGun_03;
	public Sprite imageGun_04;
	public Sprite imageGun_05;
	/// <summary>
	/// Same role as the rope pair, for the next gun tier.
	/// </summary>
	Sprite selectedGunImage;
	int selectedGunPrice;

	/// <summary>
	/// Category code per display slot (1 rope, 2 jacket, 3 bait, 4 gun), packed from slot 0. Unused
	/// slots stay 0.
	/// </summary>
	int[] indexMap;
	/// <summary>
	/// Number of categories not yet at their top tier, from 0 to 4. chooseItems does not lower it.
	/// </summary>
	int itemsCount;

	/// <summary>
	/// Which categories are offered. After chooseItems, at most three stay true.
	/// </summary>
	bool shouldSelectRope;
	bool shouldSelectJacket;
	bool shouldSelectBait;
	bool shouldSelectGun;
	
	/// <summary>
	/// Per-panel flags. A second tap on the same slot returns true without charging or advancing
	/// the tier again.
	/// </summary>
	bool ropePurchased;
	bool jacketPurchased;
	bool baitPurchased;
	bool gunPurchased;

	public GameObject[] items;
	public Image[] items_images;
	public Text[] items_prices;
	public Text[] items_descriptions;
	public Text userCoins;

	public GameObject outOfCoinsDialog;
	
	/// <summary>
	/// Tier 1 offers rope 02 and tier 2 offers rope 03. Any other tier leaves both fields
	/// unchanged.
	/// </summary>
	void selectNextRopeToShow(){
		if(CentralVariables.selectedRope == 1){
			selectedRopeImage = imageRope_02;
			if(!CentralVariables.purchasedRope_02){
				selectedRopePrice = CentralConstants.line_02_coins;
			}
		}else if(CentralVariables.selectedRope == 2){
			selectedRopeImage = imageRope_03;
			if(!CentralVariables.purchasedRope_03){
				selectedRopePrice = CentralConstants.line_03_coins;
			}
		}
	}
	
	/// <summary>
	/// Charges selectedRopePrice only while the offered tier is unowned, then advances selectedRope
	/// by one in either case. For example, tier 1 with 500 coins and a price of 300 leaves 200
	/// coins at tier 2. If coins fall short, it returns false and changes nothing.
	/// </summary>
	bool purchaseRope(){
		if(ropePurchased){
			return true;
		}
		if(CentralVariables.coinsValue >= selectedRopePrice){
			if(CentralVariables.selectedRope == 1 && !CentralVariables.purchasedRope_02){
				CentralVariables.purchasedRope_02     = true;
				CentralVariables.coinsValue          -= selectedRopePrice;
			}		
			else if(CentralVariables.selectedRope == 2 && !CentralVariables.purchasedRope_03){
				CentralVariables.purchasedRope_03 = true;
				CentralVariables.coinsValue      -= selectedRopePrice;
			}
			CentralVariables.selectedRope++ ;
			ropePurchased = true;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Tiers 1 to 4 offer jackets 02 to 05.
	/// </summary>
	void selectNextJacketToShow(){
		if(CentralVariables.selectedJacket == 1){
			selectedJacketImage = imageJacket_02;
			if(!CentralVariables.purchasedJacket_02){
				selectedJacketPrice = CentralConstants.jacket_02_coins;
			}
		}else if(CentralVariables.selectedJacket == 2){
			selectedJacketImage = imageJacket_03;
			if(!CentralVariables.purchasedJacket_03){
				selectedJacketPrice = CentralConstants.jacket_03_coins;
			}
		}else if(CentralVariables.selectedJacket == 3){
			selectedJacketImage = imageJacket_04;
			if(!CentralVariables.purchasedJacket_04){
				selectedJacketPrice = CentralConstants.jacket_04_coins;
			}
		}else if(CentralVariables.selectedJacket == 4){
			selectedJacketImage = imageJacket_05;
			if(!CentralVariables.purchasedJacket_05){
				selectedJacketPrice = CentralConstants.jacket_05_coins;
			}
		}
	}
	
	/// <summary>
	/// Works like purchaseRope and also sets jacketBonusPercentage to the new jacket's value. An
	/// owned tier leaves coins and bonus alone but still advances selectedJacket.
	/// </summary>
	bool purchaseJacket(){
		if(jacketPurchased){
			return true;
		}
		if(CentralVariables.coinsValue >= selectedJacketPrice){
			if(CentralVariables.selectedJacket == 1 && !CentralVariables.purchasedJacket_02){
				CentralVariables.purchasedJacket_02       = true;
				CentralVariables.coinsValue              -= selectedJacketPrice;
				CentralVariables.jacketBonusPercentage    = CentralConstants.jacket_02_percentage;
			}
			else if(CentralVariables.selectedJacket == 2 && !CentralVariables.purchasedJacket_03){
				CentralVariables.purchasedJacket_03       = true;
				CentralVariables.coinsValue              -= selectedJacketPrice;
				CentralVariables.jacketBonusPercentage    = CentralConstants.jacket_03_percentage;
			}
			else if(CentralVariables.selectedJacket == 3 && !CentralVariables.purchasedJacket_04){
				CentralVariables.purchasedJacket_04       = true;
				CentralVariables.coinsValue              -= selectedJacketPrice;
				CentralVariables.jacketBonusPercentage    = CentralConstants.jacket_04_percentage;
			}
			else if(CentralVariables.selectedJacket == 4 && !CentralVariables.purchasedJacket_05){
				CentralVariables.purchasedJacket_05       = true;
				CentralVariables.coinsValue              -= selectedJacketPrice;
				CentralVariables.jacketBonusPercentage    = CentralConstants.jacket_05_percentage;
			}
			CentralVariables.selectedJacket++ ;
			jacketPurchased = true;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Tiers 1 to 3 offer baits 02 to 04.
	/// </summary>
	void selectNextBaitToShow(){
		if(CentralVariables.selectedBait == 1){
			selectedBaitImage = imageBait_02;
			if(!CentralVariables.purchasedBait_02){
				selectedBaitPrice = CentralConstants.bait_02_coins;
			}
		}else if(CentralVariables.selectedBait == 2){
			selectedBaitImage = imageBait_03;
			if(!CentralVariables.purchasedBait_03){
				selectedBaitPrice = CentralConstants.bait_03_coins;
			}
		}else if(CentralVariables.selectedBait == 3){
			selectedBaitImage = imageBait_04;
			if(!CentralVariables.purchasedBait_04){
				selectedBaitPrice = CentralConstants.bait_04_coins;
			}
		}
	}
	
	/// <summary>
	/// Works like purchaseJacket, but updates baitBonusPercentage instead.
	/// </summary>
	bool purchaseBait(){
		if(baitPurchased){
			return true;
		}
		if(CentralVariables.coinsValue >= selectedBaitPrice){
			if( CentralVariables.selectedBait == 1 && !CentralVariables.purchasedBait_02){
				CentralVariables.purchasedBait_02     = true;
				CentralVariables.coinsValue          -= selectedBaitPrice;
				CentralVariables.baitBonusPercentage  = CentralConstants.bait_02_percentage;
			}
			else if( CentralVariables.selectedBait == 2 && !CentralVariables.purchasedBait_03){
				CentralVariables.purchasedBait_03     = true;
				CentralVariables.coinsValue          -= selectedBaitPrice;
				CentralVariables.baitBonusPercentage  = CentralConstants.bait_03_percentage;
			}
			else if( CentralVariables.selectedBait == 3 && !CentralVariables.purchasedBait_04){
				CentralVariables.purchasedBait_04     = true;
				CentralVariables.coinsValue          -= selectedBaitPrice;
				CentralVariables.baitBonusPercentage  = CentralConstants.bait_04_percentage;
			}
			CentralVariables.selectedBait++ ;
			baitPurchased = true;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Tiers 1 to 4 offer guns 02 to 05.
	/// </summary>
	void selectNextGunToShow(){
		if(CentralVariables.selectedGun == 1){
			selectedGunImage = imageGun_02;
			if(!CentralVariables.purchasedGun_02){
				selectedGunPrice = CentralConstants.gun_02_coins;
			}
		}else if(CentralVariables.selectedGun == 2){
			selectedGunImage = imageGun_03;
			if(!CentralVariables.purchasedGun_03){
				selectedGunPrice = CentralConstants.gun_03_coins;
			}
		}else if(CentralVariables.selectedGun == 3){
			selectedGunImage = imageGun_04;
			if(!CentralVariables.purchasedGun_04){
				selectedGunPrice = CentralConstants.gun_04_coins;
			}
		}else if(CentralVariables.selectedGun == 4){
			selectedGunImage = imageGun_05;
			if(!CentralVariables.purchasedGun_05){
				selectedGunPrice = CentralConstants.gun_05_coins;
			}
		}
	}

	/// <summary>
	/// Works like purchaseRope; no bonus value is set for guns.
	/// </summary>
	bool purchaseGun(){
		if(gunPurchased){
			return true;
		}
		if(CentralVariables.coinsValue >= selectedGunPrice){
			if(CentralVariables.selectedGun == 1 && !CentralVariables.purchasedGun_02){
				CentralVariables.purchasedGun_02       = true;
				CentralVariables.coinsValue            -= selectedGunPrice;
			}
			else if(CentralVariables.selectedGun == 2 && !CentralVariables.purchasedGun_03){
				CentralVariables.purchasedGun_03       = true;
				CentralVariables.coinsValue            -= selectedGunPrice;
			}
			else if(CentralVariables.selectedGun == 3 && !CentralVariables.purchasedGun_04){
				CentralVariables.purchasedGun_04       = true;
				CentralVariables.coinsValue            -= selectedGunPrice;
			}
			else if(CentralVariables.selectedGun == 4 && !CentralVariables.purchasedGun_05){
				CentralVariables.purchasedGun_05       = true;
				CentralVariables.coinsValue            -= selectedGunPrice;
			}
			CentralVariables.selectedGun++ ;
			gunPurchased = true;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Counts panel starts in the shared recommendedHideCount. Outside level 0, counts 1 to 3 close
	/// the panel at once. The fourth start resets the count to 0, fills the offer and pauses play.
	/// </summary>
	void Start () {
		CentralVariables.recommendedHideCount++;
		if(CentralVariables.currentLevel == 0 || CentralVariables.recommendedHideCount < 4){
			closeRecommendedDialog();
		}else{
			CentralVariables.recommendedHideCount = 0;
			selectRecommendedItems();
			CentralVariables.isGamePause = true;
		}
	}

	/// <summary>
	/// Refreshes the coin label every frame, so it tracks purchases.
	/// </summary>
	void Update () {
		userCoins.text = CentralVariables.coinsValue+"";
	}

	/// <summary>
	/// First removes categories already at their top tier: rope above 2, jacket above 4, bait above
	/// 3, gun above 4. For example, rope 3 with the others lower gives itemsCount 3.
	/// </summary>
	public void selectRecommendedItems(){
		itemsCount = 4;
		shouldSelectRope          = true;
		shouldSelectJacket        = true;
		shouldSelectBait          = true;
		shouldSelectGun           = true;
		
		if(CentralVariables.selectedRope > 2){
			shouldSelectRope = false;
			itemsCount--;
		}
		if(CentralVariables.selectedJacket > 4){
			shouldSelectJacket = false;
			itemsCount--;
		}
		if(CentralVariables.selectedBait > 3){
			shouldSelectBait = false;
			itemsCount--;
		}
		if(CentralVariables.selectedGun > 4){
			shouldSelectGun = false;
			itemsCount--;
		}
		
		// Order matters: selectToShowItems builds indexMap, and showSelectedItems reads it, as
		// buyItem does later.
		chooseItems();
		selectToShowItems();
		showSelectedItems();
		setPositions();
	}

	/// <summary>
	/// Rearranges the slot objects for 2 or 1 offers and closes the panel for 0. For 3 or 4 it
	/// keeps the scene layout; 4 still shows three slots because chooseItems removed one category.
	/// </summary>
	void setPositions(){	
		if(itemsCount == 2){
			items[0].transform.localPosition = new Vector3(-250,-160,0);
			items[1].transform.localPosition = new Vector3(250,-160,0);
			items[2].SetActive(false);
		}else if(itemsCount == 1){
			items[0].transform.localPosition = new Vector3(0,-160,0);
			items[1].SetActive(false);
			items[2].SetActive(false);
		}else if(itemsCount == 0){
			closeRecommendedDialog();
		}
	}

	/// <summary>
	/// If all four categories remain, drops exactly one. Each pairwise test removes the category
	/// with the higher tier, and later tests run only while all four are still offered. Ties fall
	/// through, and if every pair ties, the gun is dropped. For example, rope 2, jacket 1, bait 2,
	/// gun 3 drops rope at the first test.
	/// </summary>
	void chooseItems(){
		if( shouldSelectRope && shouldSelectJacket && shouldSelectBait && shouldSelectGun ){
			if(CentralVariables.selectedRope > CentralVariables.selectedJacket){
				shouldSelectRope   = false;
			}else if(CentralVariables.selectedRope < CentralVariables.selectedJacket){
				shouldSelectJacket = false;
			}
		}
		if( shouldSelectRope && shouldSelectJacket && shouldSelectBait && shouldSelectGun ){
			if(CentralVariables.selectedBait > CentralVariables.selectedGun){
				shouldSelectBait   = false;
			}else if(CentralVariables.selectedBait < CentralVariables.selectedGun){
				shouldSelectGun = false;
			}
		}
		if( shouldSelectRope && shouldSelectJacket && shouldSelectBait && shouldSelectGun ){
			if(CentralVariables.selectedRope > CentralVariables.selectedGun){
				shouldSelectRope   = false;
			}else if(CentralVariables.selectedRope < CentralVariables.selectedGun){
				shouldSelectGun = false;
			}
		}
		if( shouldSelectRope && shouldSelectJacket && shouldSelectBait && shouldSelectGun ){
			if(CentralVariables.selectedBait > CentralVariables.selectedJacket){
				shouldSelectBait   = false;
			}else if(CentralVariables.selectedBait < CentralVariables.selectedJacket){
				shouldSelectJacket = false;
			}
		}
		if( shouldSelectRope && shouldSelectJacket && shouldSelectBait && shouldSelectGun ){
			if(CentralVariables.selectedRope > CentralVariables.selectedBait){
				shouldSelectRope   = false;
			}else if(CentralVariables.selectedRope < CentralVariables.selectedBait){
				shouldSelectBait = false;
			}
		}
		if( shouldSelectRope && shouldSelectJacket && shouldSelectBait && shouldSelectGun ){
			if(CentralVariables.selectedGun > CentralVariables.selectedJacket){
				shouldSelectGun   = false;
			}else if(CentralVariables.selectedGun < CentralVariables.selectedJacket){
				shouldSelectJacket = false;
			}
		}
		if( shouldSelectRope && shouldSelectJacket && shouldSelectBait && shouldSelectGun ){
			shouldSelectGun   = false;
		}
	}
	
	/// <summary>
	/// Packs the offered categories into indexMap in rope, jacket, bait, gun order and loads each
	/// one's sprite and price. For example, offering jacket, bait and gun gives 2, 3, 4, 0.
	/// </summary>
	void selectToShowItems(){
		int i = 0;
		// A fresh array each call, so codes from an earlier selection never linger.
		indexMap                        = new int[4];
		
		if(shouldSelectRope){
			selectNextRopeToShow();
			indexMap[i] = 1;
			i++;
		}
		
		if(shouldSelectJacket){
			selectNextJacketToShow();
			indexMap[i] = 2;
			i++;
		}
		
		if(shouldSelectBait){
			selectNextBaitToShow();
			indexMap[i] = 3;
			i++;
		}
		
		if(shouldSelectGun){
			selectNextGunToShow();
			indexMap[i] = 4;
			i++;
		}
	}
	
	/// <summary>
	/// Fills slots 0 to 2 from indexMap and leaves a slot holding 0 as the scene set it. A price
	/// still at 0 is labelled Select instead of a number.
	/// </summary>
	void showSelectedItems(){
				
		for(int i = 0; i < 3; i++){
			if(indexMap[i] == 1){
				items_images[i].sprite    = selectedRopeImage;
				items_prices[i].text      = selectedRopePrice+"";
				if(selectedRopePrice == 0){
					items_prices[i].text      = "Select";
				}
				items_descriptions[i].text = "Stronger line allows you to haul in a bigger catch.";
			}else if(indexMap[i] == 2){
				items_images[i].sprite    = selectedJacketImage;
				items_prices[i].text      = selectedJacketPrice+"";
				if(selectedJacketPrice == 0){
					items_prices[i].text      = "Select";
				}
				items_descriptions[i].text = "Move up the ranks & earn more per pound.";
			}else if(indexMap[i] == 3){
				items_images[i].sprite    = selectedBaitImage;
				items_prices[i].text      = selectedBaitPrice+"";
				if(selectedBaitPrice == 0){
					items_prices[i].text      = "Select";
				}
				items_descriptions[i].text = "Attract more crabs into your pot.";
			}else if(indexMap[i] == 4){
				items_images[i].sprite    = selectedGunImage;
				items_prices[i].text      = selectedGunPrice+"";
				if(selectedGunPrice == 0){
					items_prices[i].text      = "Select";
				}
				items_descriptions[i].text = "Hit more creatures with each tap.";
			}
		}
	}
	
	/// <summary>
	/// Takes a 1-based slot number, so i minus 1 indexes indexMap and the label arrays. On success
	/// the slot reads Purchased and progress is saved. Otherwise, including a slot with no
	/// category, the out-of-coins dialog shows for three seconds.
	/// </summary>
	public void buyItem(int i){
		bool bought = false;
		
		if(indexMap[i-1] == 1){
			bought = purchaseRope();
		}else if(indexMap[i-1] == 2){
			bought = purchaseJacket();
		}else if(indexMap[i-1] == 3){
			bought = purchaseBait();
		}else  if(indexMap[i-1] == 4){
			bought = purchaseGun();
		}
		
		if(bought){
			items_prices[i-1].text = "Purchased";
			CentralVariables.SaveToFile();
		}else{
			showOutOfCoinsDialog();
		}
	}
	
	public void showMarketPlace(){
		CentralVariables.showMarketAtLoad = true;
		Application.LoadLevel("MenuScene");
	}
	
	void showOutOfCoinsDialog(){
		outOfCoinsDialog.SetActive(true);
		Invoke ("hideOutOfCoinsDialog", 3f);
	}
	
	void hideOutOfCoinsDialog(){
		outOfCoinsDialog.SetActive(false);
	}
	
	/// <summary>
	/// Calls returnFromRecommendedPanel on the GameplayScript of the object tagged GameController,
	/// then hides the panel. It does not clear isGamePause itself.
	/// </summary>
	public void closeRecommendedDialog(){
		GameObject.FindGameObjectWithTag("GameController").GetComponent<GameplayScript>().returnFromRecommendedPanel();
		this.gameObject.SetActive(false);
	}
	
	public void buyCoins(){
		CentralVariables.showBankAtLoad = true;
		Application.LoadLevel("MenuScene");
	}

}
