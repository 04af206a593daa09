using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's fixed figures: levels, gear prices and effects, hook and coin packages, store and
/// achievement ids, and the crabs' weights and prices.
/// </summary>
public static class CentralConstants {

	public const int totalLevels = 21;

	// Hooks come back one per interval (seconds) up to the cap.
	public const int maxHooks = 10;
	public const int hookInterval = 600;

	// A stronger line scales each fish impact down.
	public const int line_02_coins = 2000;
	public const int line_03_coins = 6000;
	public const float line_02_strength = 0.8f;
	public const float line_03_strength = 0.6f;

	// Jacket and bait percentages are bonuses on the pot.
	public const int jacket_02_coins = 1500;
	public const int jacket_03_coins = 4000;
	public const int jacket_04_coins = 8000;
	public const int jacket_05_coins = 15000;
	public const int jacket_02_percentage = 5;
	public const int jacket_03_percentage = 10;
	public const int jacket_04_percentage = 15;
	public const int jacket_05_percentage = 20;

	public const int bait_02_coins = 2500;
	public const int bait_03_coins = 6000;
	public const int bait_04_coins = 12000;
	public const int bait_02_percentage = 10;
	public const int bait_03_percentage = 20;
	public const int bait_04_percentage = 30;

	// The sonic pulse's radius; gun 1 has 0.2.
	public const int gun_02_coins = 1000;
	public const int gun_03_coins = 3000;
	public const int gun_04_coins = 7000;
	public const int gun_05_coins = 12000;
	public const float gun_02_strength = 0.3f;
	public const float gun_03_strength = 0.4f;
	public const float gun_04_strength = 0.5f;
	public const float gun_05_strength = 0.6f;

	// The market's hook packages; 5000 hooks show as infinite.
	public const int hooks_package_01_coins = 400;
	public const int hooks_package_02_coins = 1000;
	public const int hooks_package_03_coins = 2000;
	public const int hooks_package_04_coins = 8000;
	public const int hooks_package_05_coins = 30000;
	public const int hooks_package_01_hooks = 5;
	public const int hooks_package_02_hooks = 15;
	public const int hooks_package_03_hooks = 45;
	public const int hooks_package_04_hooks = 200;
	public const int hooks_package_05_hooks = 5000;

	public const string IAB_package_01_id = "coins_020";
	public const string IAB_package_02_id = "coins_070";
	public const string IAB_package_03_id = "coins_250";
	public const string IAB_package_04_id = "coins_900";
	public const string IAB_package_05_id = "coins_3300";
	public const int IAP_package_01_coins = 20;
	public const int IAP_package_02_coins = 70;
	public const int IAP_package_03_coins = 250;
	public const int IAP_package_04_coins = 900;
	public const int IAP_package_05_coins = 3300;

	public const string hookLatch_3_turns_Android = "hook_latch_3_turns";
	public const string hookLatch_5_turns_Android = "hook_latch_5_turns";
	public const string hookLatch_7_turns_Android = "hook_latch_7_turns";
	public const string noCrabLost_1_Level_Android = "no_crab_lost_1_level";
	public const string noCrabLost_3_Level_Android = "no_crab_lost_3_levels";
	public const string noCrabLost_5_Level_Android = "no_crab_lost_5_levels";
	public const string leaderboardId = "total_earnings";

	public const string MOPUB_ID_ANDROID = "interstitial_android";
	public const string BUNDLE_ID = "example.studio.crabcaptain";

	static string[] boatNames = { "Sea Otter", "Salt Runner", "Grey Petrel", "Iron Kelp", "Frost Lark", "Tide Hopper" };

	/// <summary>
	/// Boats are counted from 1.
	/// </summary>
	public static string getBoatName (int boat) {
		return boatNames [boat - 1];
	}

	public static class CrabsData {

		public enum CRABS { GOLD_KING, BLUE_KING, RED_KING, BAIRDI, SNOW }

		// Pounds of each species in level 0's pot; ScoreScript sets them.
		public static float GOLD_KING_CURRENT_WEIGHT, BLUE_KING_CURRENT_WEIGHT, RED_KING_CURRENT_WEIGHT, BAIRDI_CURRENT_WEIGHT, SNOW_CURRENT_WEIGHT;

		// One crab's weight in pounds, and the price of a pound.
		public static Dictionary<CRABS, float> crabsWeight = new Dictionary<CRABS, float> ();
		public static Dictionary<CRABS, float> crabsValuePerLB = new Dictionary<CRABS, float> ();

		public static void initWeight () {
			crabsWeight [CRABS.GOLD_KING] = 5f;
			crabsWeight [CRABS.BLUE_KING] = 7f;
			crabsWeight [CRABS.RED_KING] = 8f;
			crabsWeight [CRABS.BAIRDI] = 3f;
			crabsWeight [CRABS.SNOW] = 1.5f;
		}

		public static void initValuePerLB () {
			crabsValuePerLB [CRABS.GOLD_KING] = 10f;
			crabsValuePerLB [CRABS.BLUE_KING] = 12f;
			crabsValuePerLB [CRABS.RED_KING] = 14f;
			crabsValuePerLB [CRABS.BAIRDI] = 6f;
			crabsValuePerLB [CRABS.SNOW] = 4f;
		}
	}
}
