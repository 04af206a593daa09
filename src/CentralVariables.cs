/*
 * Holds the player's progress and the current round's state as public static fields. A listed
 * subset is kept as key=value lines in progress.txt under the persistent data path. SaveToFile
 * writes each name in savedFields with its current value. LoadFromFile sets each name it reads
 * back through reflection, converting the text to the field's type. Fields that are not in the
 * list are never written, so they start from their initializers on every launch.
 */
using UnityEngine;
using System;
using System.Globalization;
using System.IO;
using System.Reflection;

/// <summary>
/// The game's shared state. The initializers are a new player's values; the names in savedFields
/// are kept in progress.txt, and the round's own flags and values are not.
/// </summary>
public static class CentralVariables {

	public static int coinsValue = 0;
	public static int hooksLeft = CentralConstants.maxHooks;
	public static long hookTimerStart = 0;		// UTC ticks of the running hook timer, 0 = none
	public static int currentLevel = 0;
	public static int currentSeason = 0;
	public static string captainName = string.Empty;
	public static int currentPlayerImage = 1;
	public static int selectedBoat = 1;
	public static int selectedRope = 1;
	public static int selectedJacket = 1;
	public static int selectedBait = 1;
	public static int selectedGun = 1;
	public static bool purchasedRope_02 = false, purchasedRope_03 = false;
	public static bool purchasedJacket_02 = false, purchasedJacket_03 = false, purchasedJacket_04 = false, purchasedJacket_05 = false;
	public static bool purchasedBait_02 = false, purchasedBait_03 = false, purchasedBait_04 = false;
	public static bool purchasedGun_02 = false, purchasedGun_03 = false, purchasedGun_04 = false, purchasedGun_05 = false;
	public static int jacketBonusPercentage = 0;
	public static int baitBonusPercentage = 0;
	public static bool playMusic = true;
	public static bool playSounds = true;
	public static int tutorialCount = 0;
	public static int firstThrowSuccessCount = 0;
	public static int hookBouyLastLevel = -1;
	public static int noCrabsLostLevelCount = 0;
	public static int noCrabsLostLastLevel = 0;
	public static int recommendedShowCount = 0;
	public static int recommendedHideCount = 0;
	public static int turnCount = 0;
	public static int userTotalEarnedCoins = 0;
	public static bool gameCompleted = false;

	// Missed throws between interstitial ads.
	public static int totalTurns = 5;

	// The round's own state.
	public static bool isGamePause = false, blockPause = false, isGameOver = false, gameSuccess = false, isUnderWater = false, isPerfectThrow = false, isCrabLost = false;
	/// <summary>
	/// Like the flags above, these round values are not in savedFields and are never written to the
	/// file.
	/// </summary>
	public static int potValue = 0;
	public static float goldCrabValue = 0f, blueCrabValue = 0f, redCrabValue = 0f, bairdiCrabValue = 0f, snowCrabValue = 0f;
	public static bool shouldShowLoadedAd = false, showBankAtLoad = false, showMarketAtLoad = false, showGameCompleteAtLoad = false;

	/// <summary>
	/// Each name must match a public static field exactly, because SaveToFile looks it up by
	/// reflection. To add a field to the save, add its name here.
	/// </summary>
	static string[] savedFields = { "coinsValue", "hooksLeft", "hookTimerStart", "currentLevel", "currentSeason",
		"captainName", "currentPlayerImage", "selectedBoat", "selectedRope", "selectedJacket", "selectedBait", "selectedGun",
		"purchasedRope_02", "purchasedRope_03", "purchasedJacket_02", "purchasedJacket_03", "purchasedJacket_04", "purchasedJacket_05",
		"purchasedBait_02", "purchasedBait_03", "purchasedBait_04", "purchasedGun_02", "purchasedGun_03", "purchasedGun_04", "purchasedGun_05",
		"jacketBonusPercentage", "baitBonusPercentage", "playMusic", "playSounds", "tutorialCount", "firstThrowSuccessCount",
		"hookBouyLastLevel", "noCrabsLostLevelCount", "noCrabsLostLastLevel", "recommendedShowCount", "recommendedHideCount",
		"turnCount", "userTotalEarnedCoins", "gameCompleted" };

	static string filePath () {
		return Application.persistentDataPath + "/progress.txt";
	}

	/// <summary>
	/// Reads key=value lines; with no file a new player's values stay.
	/// </summary>
	public static void LoadFromFile () {
		if (!File.Exists (filePath ())) {
			return;
		}
		// Each line is split at its first '='. The key names the field, and the rest, including
		// any later '=', is converted to that field's type, so "hooksLeft=7" sets 7 and
		// "playMusic=False" sets false. A line with no '=' or with an unknown key throws.
		foreach (string line in File.ReadAllLines (filePath ())) {
			int i = line.IndexOf ('=');
			FieldInfo field = typeof(CentralVariables).GetField (line.Substring (0, i));
			field.SetValue (null, Convert.ChangeType (line.Substring (i + 1), field.FieldType, CultureInfo.InvariantCulture));
		}
	}

	public static void SaveToFile () {
		string[] lines = new string[savedFields.Length];
		for (int i = 0; i < savedFields.Length; i++) {
			// Convert.ToString writes booleans as True or False, which LoadFromFile's conversion
			// reads back.
			lines [i] = savedFields [i] + "=" + Convert.ToString (typeof(CentralVariables).GetField (savedFields [i]).GetValue (null), CultureInfo.InvariantCulture);
		}
		// Rewrites the whole file, in savedFields order.
		File.WriteAllLines (filePath (), lines);
	}
}
