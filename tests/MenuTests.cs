/*
 * Drives the menu scene end to end by sending the runner's text commands (click with a method and
 * argument, type, toggle, wait), then checks which named objects exist, their texts and sprites,
 * and the static fields of CentralVariables. Each test sets those statics before launching,
 * because the launch reads them. Persistence is checked through Saved, which spoils a field in
 * memory and reloads the save file, so a value passes only if it was written. The shop tests chain
 * purchases: each expected coin count is the previous one minus the next price, so reordering
 * steps changes every number after it. The hook timer tests build tick values relative to the
 * current UTC time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Launch and menu: a test of each thing a player does there, then the rules they rest on.</summary>
public class MenuTests : GameTest {

	/// <summary>
	/// Ticks per hook interval, with hookInterval multiplied as seconds. The texts asserted below
	/// fit a 600 s interval: a timer started two intervals and 30 s ago leaves 570 s, shown as
	/// 09:30.
	/// </summary>
	const long Interval = TimeSpan.TicksPerSecond * CentralConstants.hookInterval;

	// Runs the commands, fails on a command the runner refuses ("? …"), and returns what was printed.
	static string Do (params string[] lines) {
		// Console.Out is redirected only while these commands run, so output from before and after
		// them is not included.
		string printed = Capture (() => Cmd (lines));
		// This is a plain substring check over everything printed, so any printed question mark
		// followed by a space fails the test, not only a refusal.
		Assert.DoesNotContain ("? ", printed);
		return printed;
	}

	// The value the save file holds: the field is changed in memory, then read back from the file.
	static T Saved<T> (string name) {
		// GetField finds only public fields, and a misspelt name gives null, so the SetValue below
		// then throws.
		FieldInfo f = typeof(CentralVariables).GetField (name);
		// Scrambling first makes the value in memory differ from the saved one, so the result can
		// match only if LoadFromFile puts the file's value back. For example, a name in memory
		// gains a trailing "?" and must return without it. The field is left holding the loaded
		// value.
		f.SetValue (null, Scrambled (f.GetValue (null)));
		CentralVariables.LoadFromFile ();
		return (T)f.GetValue (null);
	}

	/// <summary>
	/// Bools flip, and ints, longs and floats grow by one. Any other value becomes its string form
	/// plus "?", which fits only string fields; a null string becomes "?".
	/// </summary>
	static object Scrambled (object v) {
		if (v is bool) return !(bool)v;
		if (v is int) return (int)v + 1;
		if (v is long) return (long)v + 1;
		if (v is float) return (float)v + 1f;
		return v + "?";
	}

	// The menu scene loaded again, as the play scene's menu button does.
	static void Reopen () {
		// Loads the menu scene afresh; the short wait lets its frames run so that the
		// start-of-scene routing reads the flags again.
		Application.LoadLevel ("MenuScene");
		Wait (0.1f);
	}

	static string SpriteOf (string name) {
		// Throws if the object is missing, has no Image, or its Image has no sprite.
		return Go (name).GetComponent<Image> ().sprite.name;
	}

	static string[] Labels (string format, int n) {
		// Builds the names 1 to n from the format, in order: ("Line{0}Coins", 3) reads Line1Coins,
		// Line2Coins and Line3Coins.
		return Enumerable.Range (1, n).Select (i => TextOf (string.Format (format, i))).ToArray ();
	}

	void Named () {
		// A non-empty name lets the launch go past the profile panel, which an empty name opens
		// first.
		CentralVariables.captainName = "Mara";
	}

	void LaunchAt (int level, int season) {
		// Removes the previous launch's progress file so that the level and season set next are
		// not replaced from it. File.Delete ignores a missing file but throws on a missing folder,
		// hence the folder check.
		if (Directory.Exists (saveDir)) File.Delete (Path.Combine (saveDir, "progress.txt"));
		CentralVariables.currentLevel = level;
		CentralVariables.currentSeason = season;
		Launch ();
	}

	// ---- What a player does ----

	[Fact]
	public void Launch_NewPlayerDefaultsCrabDataAndMenuWithProfile () {
		// Emptying both crab tables checks that the launch fills them again; five value entries
		// must be back afterwards.
		CentralConstants.CrabsData.crabsWeight.Clear ();
		CentralConstants.CrabsData.crabsValuePerLB.Clear ();
		Launch ();
		Assert.Equal ("MenuScene", Application.loadedLevelName);
		Assert.Equal (0, CentralVariables.coinsValue);
		Assert.Equal (CentralConstants.maxHooks, CentralVariables.hooksLeft);
		Assert.Equal (0, CentralVariables.currentLevel);
		Assert.Equal ("", CentralVariables.captainName);
		Assert.Equal (5f, CentralConstants.CrabsData.crabsWeight[CentralConstants.CrabsData.CRABS.GOLD_KING]);
		Assert.Equal (4f, CentralConstants.CrabsData.crabsValuePerLB[CentralConstants.CrabsData.CRABS.SNOW]);
		Assert.Equal (5, CentralConstants.CrabsData.crabsValuePerLB.Count);
		Assert.Equal (0, CentralVariables.hookTimerStart);
		// A new player with no captain name lands on the profile panel with no close button.
		Assert.True (Shown ("ProfilePanel"));
		Assert.False (Shown ("MapPanel"));
		Assert.False (Shown ("CloseProfileButton"));
		// The count shown is the full stock a new player starts with.
		Assert.Equal ("10", TextOf ("HooksCount"));
	}

	[Fact]
	public void Routing_NoNameOpensProfileBeforeAFlag_ThenTheMap () {
		CentralVariables.showMarketAtLoad = true;
		Launch ();
		Assert.True (Shown ("ProfilePanel"));
		Assert.False (Shown ("MarketplacePanel"));
		// The profile goes first and leaves the market flag unconsumed, yet closing the profile
		// opens the map, not the market.
		Assert.True (CentralVariables.showMarketAtLoad);
		Do ("type NameField Mara", "click ProfileDoneButton closeProfileMenu");
		Assert.True (Shown ("MapPanel"));
		Assert.False (Shown ("ProfilePanel"));
	}

	[Fact]
	public void Profile_NameBoatJacketSavedAtOnce_NoNameRefusesClose () {
		Launch ();
		Do ("click ProfileDoneButton closeProfileMenu");
		Assert.True (Shown ("ProfileError"));
		// The name error is still up at 1.8 s and gone by 2.1 s, which brackets its display time.
		Wait (1.8f);
		Assert.True (Shown ("ProfileError"));
		Wait (0.3f);
		Assert.False (Shown ("ProfileError"));
		Assert.True (Shown ("ProfilePanel"));
		Assert.False (Shown ("MapPanel"));

		Do ("type NameField Captain Mara");
		// Each profile change is read back from the save file at once, before the profile is
		// closed.
		Assert.Equal ("Captain Mara", Saved<string> ("captainName"));
		Do ("click Boat3 selectBoat 3");
		Assert.Equal (3, Saved<int> ("selectedBoat"));
		Do ("click CaptainJacket4 selectJacket 4");
		Assert.Equal (4, Saved<int> ("currentPlayerImage"));
		Assert.Equal ("Grey Petrel", TextOf ("BoatName"));
		for (int i = 1; i <= 6; i++) {
			// Only the chosen boat's overlay is lit, and jacket 4 lights both the jacket overlay
			// and the avatar overlay of that number.
			Assert.Equal (i == 3, Go ("BoatOverlay" + i).GetComponent<Image> ().enabled);
			Assert.Equal (i == 4, Go ("JacketOverlay" + i).GetComponent<Image> ().enabled);
			Assert.Equal (i == 4, Go ("AvatarOverlay" + i).GetComponent<Image> ().enabled);
		}
		Do ("click ProfileDoneButton closeProfileMenu");
		Assert.True (Shown ("MapPanel"));
		Assert.False (Shown ("ProfilePanel"));
		Assert.True (Shown ("EmbarkSign"));	// level 0
	}

	[Fact]
	public void PlayerCardAndMenuShip_FollowTheProfile () {
		Named ();
		CentralVariables.selectedBoat = 2;
		CentralVariables.currentPlayerImage = 5;
		Launch ();
		Assert.Equal ("Mara", TextOf ("PlayerName"));
		// Boat 2 and image 5, set before launch, drive the card's name and both sprites; the
		// sprite names carry the number padded to two digits.
		Assert.Equal ("Salt Runner", TextOf ("ShipName"));
		Assert.Equal ("playerSprite_05", SpriteOf ("PlayerImage"));
		Assert.Equal ("shipSprite_02", SpriteOf ("ShipImage"));
		Assert.Equal ("ship_02", SpriteOf ("MenuShip"));

		Do ("click ProfileButton showProfile", "type NameField Nils", "click Boat6 selectBoat 6", "click CaptainJacket3 selectJacket 3",
			"click CloseProfileButton closeProfileMenu");
		// Closing the profile refreshes the card and the menu ship at once, with no relaunch.
		Assert.Equal ("Nils", TextOf ("PlayerName"));
		Assert.Equal ("Tide Hopper", TextOf ("ShipName"));
		Assert.Equal ("playerSprite_03", SpriteOf ("PlayerImage"));
		Assert.Equal ("shipSprite_06", SpriteOf ("ShipImage"));
		Assert.Equal ("ship_06", SpriteOf ("MenuShip"));
	}

	[Fact]
	public void Settings_SavedAndObeyedLive_LinksPrinted () {
		Named ();
		CentralVariables.playMusic = false;
		Launch ();
		AudioSource music = Go ("MenuManager").GetComponent<AudioSource> ();
		// Music turned off before launch mutes the menu's AudioSource from the start.
		Assert.True (music.mute);
		Do ("click AboutButton showAbout");
		Assert.False (Go ("MusicToggle").GetComponent<Toggle> ().isOn);
		Assert.True (Go ("SoundsToggle").GetComponent<Toggle> ().isOn);

		Do ("toggle MusicToggle on");
		Assert.False (music.mute);
		// Each toggle acts on the audio at once and is written to the save file straight away.
		Assert.True (Saved<bool> ("playMusic"));
		Do ("toggle SoundsToggle off");
		Assert.False (Saved<bool> ("playSounds"));
		Do ("toggle MusicToggle off");
		Assert.True (music.mute);

		// Each link button prints one OpenURL line. The split drops empty entries, so either line
		// ending works, and the order must match the clicks.
		string printed = Do ("click RateButton openURLS rate", "click EmailButton openURLS email", "click LikeButton openURLS like",
			"click TermsButton openURLS terms", "click PrivacyButton openURLS privacy");
		Assert.Equal (new[] { "OpenURL: https://play.google.com/store/apps/details?id=example.studio.crabcaptain",
			"OpenURL: mailto:support@studio.example", "OpenURL: http://facebook.com/000000000000000",
			"OpenURL: http://studio.example/site/page/2", "OpenURL: http://studio.example/site/page/3" },
			printed.Split (new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries));
	}

	[Fact]
	public void LevelMap_ShipOnCurrentLevel_ReachedMarked_OnlyCurrentStartsPlay () {
		Named ();
		CentralVariables.currentLevel = 3;
		CentralVariables.showBankAtLoad = true;	// the map opens later, once its icons are laid out
		Launch ();
		foreach (Transform t in Find<MenuManagerScript> ().LevelPanel.transform) {
			// Places icon LevelN at x = N × 50, y = 10, so the ship's spot can be traced:
			// currentLevel 3 is icon Level4, at (200, 10). Substring(5) strips the "Level" prefix.
			if (t.name.StartsWith ("Level")) t.localPosition = new Vector3 (int.Parse (t.name.Substring (5)) * 50f, 10f, 0f);
		}
		Do ("click MapButton showLevelMenu");
		Vector3 ship = Go ("MenuShip").transform.localPosition;	// in the map's space, as its holder sits at 0
		// The ship sits 20 above its icon, so (200, 10) gives (200, 30), checked to two decimal
		// places.
		Assert.Equal (200f, ship.x, 2);
		Assert.Equal (30f, ship.y, 2);
		Sprite yellow = Resources.Load<Sprite> ("point-yellow");
		for (int i = 1; i <= CentralConstants.totalLevels; i++) {
			// Icons Level1 to Level4, those up to currentLevel + 1, are yellow; later ones are
			// not.
			Assert.Equal (i <= 4, Go ("Level" + i).GetComponent<Image> ().sprite == yellow);
		}
		// Away from level 0, the embark sign and its text are hidden.
		Assert.False (Shown ("EmbarkSign"));
		Assert.False (Shown ("EmbarkText"));

		List<string> loads = new List<string> ();
		Action<string> load = EngineHost.sceneLoader;
		// Wraps the scene loader so that each requested scene is recorded and still loaded.
		EngineHost.sceneLoader = n => { loads.Add (n); load (n); };
		Do ("click Level3 loadGameplayWithLevelNumber 2", "click Level5 loadGameplayWithLevelNumber 4");
		// Clicks on icons other than the current level's (2 and 4, against currentLevel 3) load
		// nothing.
		Assert.Empty (loads);
		Do ("click Level4 loadGameplayWithLevelNumber 3");
		// The current level's icon goes through the loading scene before the play scene.
		Assert.Equal (new[] { "LoadingScene", "PlayScene" }, loads);
		Assert.Equal ("PlayScene", Application.loadedLevelName);
	}

	/// <summary>
	/// For each tab: the click command, the prefab the holder instantiates, the title shown and the
	/// description shown.
	/// </summary>
	static readonly string[][] Tabs = {
		new[] { "LinesButton showLinesTab", "LinesTab", "LINES", "Stronger line allows you to haul in a bigger catch." },
		new[] { "JacketsButton showCaptianJacketsTab", "CaptianJacketsTab", "JACKETS", "Move up the ranks & earn more per pound." },
		new[] { "BaitsButton showBaitsTab", "BaitsTab", "BAIT", "Attract more crabs into your pot." },
		new[] { "PulseGunButton showPulseGunTab", "PulseGunTab", "SONIC PULSE", "Hit more sea life with a single tap." },
		new[] { "HooksButton showHooksTab", "HooksTab", "HOOKS", "Gives you more chances to latch on to the bouy." } };

	void AssertOneTab (string tab, string title, string description) {
		Assert.Equal (title, TextOf ("MarketTitle"));
		Assert.Equal (description, TextOf ("MarketDescription"));
		Transform holder = Go ("HolderPanel").transform;
		// The holder must hold exactly one child: the instance the engine names after its prefab
		// with "(Clone)" appended.
		Assert.Equal (1, holder.childCount);
		Assert.Equal (tab + "(Clone)", holder.Cast<Transform> ().Single ().name);
	}

	[Fact]
	public void MarketTabs_OneAtATimeWithTitle_OpenTabNotRebuilt () {
		Named ();
		Launch ();
		Do ("click MarketButton showMarketPlace");
		// The market opens on the hooks tab before any tab is clicked.
		AssertOneTab ("HooksTab", "HOOKS", Tabs[4][3]);
		foreach (string[] tab in Tabs) {
			Do ("click " + tab[0]);
			AssertOneTab (tab[1], tab[2], tab[3]);
			GameObject open = Go (tab[1] + "(Clone)");
			Do ("click " + tab[0]);
			// Clicking the tab that is already open keeps the same instance, so the tab is not
			// destroyed and rebuilt.
			Assert.Same (open, Go (tab[1] + "(Clone)"));
			AssertOneTab (tab[1], tab[2], tab[3]);
		}
	}

	[Fact]
	public void MarketPurchase_JacketBoughtSelectedBonusSaved_BankFromEachTab () {
		Named ();
		CentralVariables.coinsValue = 5000;
		Launch ();
		Do ("click MarketButton showMarketPlace", "click JacketsButton showCaptianJacketsTab", "click Jacket_03 buyJacket 3");
		// Jacket 3 costs 4000 here, so 5000 − 4000 = 1000; buying it also selects it and sets its
		// bonus.
		Assert.Equal (1000, CentralVariables.coinsValue);
		Assert.Equal ("1000", TextOf ("MarketCoins"));
		Assert.Equal ("Purchased", TextOf ("Jacket3Coins"));
		Assert.Equal ("Jacket_03", Go ("JacketsSelected").transform.parent.name);
		Assert.Equal (10, CentralVariables.jacketBonusPercentage);
		Assert.Equal (3, Saved<int> ("selectedJacket"));
		Assert.True (Saved<bool> ("purchasedJacket_03"));
		Assert.Equal (1000, Saved<int> ("coinsValue"));

		string[] prefixes = { "Lines", "Jackets", "Baits", "PulseGun", "Hooks" };
		for (int i = 0; i < Tabs.Length; i++) {
			// The market is opened again each round because the bank button replaces it with the
			// bank panel.
			Do ("click MarketButton showMarketPlace", "click " + Tabs[i][0], "click " + prefixes[i] + "BankButton openBankScreen");
			Assert.True (Shown ("BankPanel"));
			Assert.False (Shown ("MarketplacePanel"));
			Assert.Equal ("1000", TextOf ("BankCoins"));
		}
	}

	[Fact]
	public void Bank_UnpaidGivesNothing_PaidCreditsAndSaves () {
		Named ();
		CentralVariables.coinsValue = 100;
		Launch ();
		string printed = Do ("click BankButton showBank", "click Buy250CoinsButton buy_250_coins");
		// An unpaid purchase still calls billing with the product id but credits nothing.
		Assert.Contains ("AndroidBilling.purchase coins_250", printed);
		Assert.Equal (100, CentralVariables.coinsValue);
		AndroidBilling.answerPaid = true;
		Do ("click Buy250CoinsButton buy_250_coins");
		// Once paid, the package adds 250 to the 100 already held, and the new total is shown and
		// saved.
		Assert.Equal (350, CentralVariables.coinsValue);
		Assert.Equal ("350", TextOf ("BankCoins"));
		Assert.Equal (350, Saved<int> ("coinsValue"));
	}

	[Fact]
	public void HooksBar_CountTimeToNextHook_HooksBackWhileClosedAndOpen_UpToCap () {
		Named ();
		CentralVariables.hooksLeft = 3;
		// Three hooks, with the timer started two intervals and 30 s ago: the launch credits two
		// hooks, and 30 s of the current interval are already used.
		CentralVariables.hookTimerStart = DateTime.UtcNow.Ticks - 2 * Interval - 30 * TimeSpan.TicksPerSecond;
		Launch ();
		Assert.Equal ("5", TextOf ("HooksCount"));
		// 570 s remain, shown as 09:30, or 09:29 if a second ticks over before the text is read.
		Assert.Matches ("^09:(29|30)$", TextOf ("NextHookTime"));
		CentralVariables.hookTimerStart -= Interval;	// an interval goes by with the menu open
		// The bar is refreshed while the menu stays open, so one more hook shows within 0.1 s.
		Wait (0.1f);
		Assert.Equal ("6", TextOf ("HooksCount"));
		CentralVariables.hookTimerStart -= 10 * Interval;
		Wait (0.1f);
		// Ten more intervals on 6 hooks would give 16; the count stops at maxHooks, and the time
		// text empties.
		Assert.Equal (CentralConstants.maxHooks.ToString (), TextOf ("HooksCount"));
		Assert.Equal ("", TextOf ("NextHookTime"));
		CentralVariables.hooksLeft = 4999;
		Wait (Frame);
		// A count above the cap, set directly, is shown as it is up to 4999; from 5000 the bar
		// shows the infinity sign.
		Assert.Equal ("4999", TextOf ("HooksCount"));
		CentralVariables.hooksLeft = 5000;
		Wait (Frame);
		Assert.Equal ("∞", TextOf ("HooksCount"));
	}

	[Fact]
	public void AchievementsAndLeaderboard_CallSocial () {
		Named ();
		Launch ();
		Assert.Contains ("Social.ShowAchievementsUI", Do ("click AchievementsButton showAchievements"));
		Assert.Contains ("Social.ShowLeaderboardUI", Do ("click LeaderboardButton showLeaderBoard"));
	}

	// ---- The rules they rest on ----

	[Fact]
	public void MenuRouting_GameCompleteThenBankThenMarket_EachFlagOnce () {
		Named ();
		CentralVariables.currentSeason = 1;
		CentralVariables.showGameCompleteAtLoad = CentralVariables.showBankAtLoad = CentralVariables.showMarketAtLoad = true;
		Launch ();
		string[] panels = { "GameCompleteDialog", "BankPanel", "MarketplacePanel", "MapPanel" };
		for (int i = 0; i < panels.Length; i++) {
			if (i > 0) Reopen ();
			foreach (string p in panels) Assert.Equal (p == panels[i], Shown (p));
			// Row i expects the game-complete flag cleared after the first launch, the bank flag
			// set while i < 1 and the market flag set while i < 2. The order is game complete,
			// then bank, then market, then the map once no flag is left.
			Assert.Equal (new[] { false, i < 1, i < 2 }, new[] { CentralVariables.showGameCompleteAtLoad, CentralVariables.showBankAtLoad, CentralVariables.showMarketAtLoad });
		}
	}

	[Fact]
	public void SeasonRollOver_PastLastLevelNextSeasonSaved_PastSeason3GameComplete () {
		Named ();
		LaunchAt (CentralConstants.totalLevels - 1, 1);	// the last level: no roll-over
		Assert.Equal (CentralConstants.totalLevels - 1, CentralVariables.currentLevel);
		// SeasonText shows currentSeason + 1, so season 1 reads "Season 2".
		Assert.Equal ("Season 2", TextOf ("SeasonText"));
		Assert.False (Shown ("GameCompleteDialog"));

		string[] texts = { "completed season 1! Keep crabbing to climb the leaderboard. Season 2 unlocked.",
			"completed season 2! Keep crabbing to climb the leaderboard. Season 3 unlocked." };
		for (int season = 0; season < 2; season++) {
			// A level equal to totalLevels is past the last one: the launch resets it to 0 and
			// moves the season on, and both are saved. For example, season 0 gives level 0 and
			// season 1, shown as "Season 2".
			LaunchAt (CentralConstants.totalLevels, season);
			Assert.Equal (0, Saved<int> ("currentLevel"));
			Assert.Equal (season + 1, Saved<int> ("currentSeason"));
			Assert.Equal ("Season " + (season + 2), TextOf ("SeasonText"));
			Assert.EndsWith (texts[season], TextOf ("CompleteText"));
			// The season dialog closes on its own within 8.1 s.
			Wait (8.1f);
			Assert.False (Shown ("GameCompleteDialog"));
		}

		// Passing the last level in season 2 completes the game instead: gameCompleted is saved,
		// the level is 0, no season text shows, and the dialog stays up after 8.1 s.
		LaunchAt (CentralConstants.totalLevels, 2);
		Assert.True (Saved<bool> ("gameCompleted"));
		Assert.Equal (0, Saved<int> ("currentLevel"));
		Assert.False (Shown ("SeasonText"));
		Assert.StartsWith ("Congrats! You've completed the seasons!", TextOf ("CompleteText"));
		Wait (8.1f);
		Assert.True (Shown ("GameCompleteDialog"));
	}

	// Clicks an item on the open tab; checks the coins left and whether the out-of-coins dialog shows.
	static void Buy (string item, string method, int id, string dialog, int coinsAfter, bool refused = false) {
		// For example, ("Line0{0}", "buyLine", 2) sends "click Line02 buyLine 2".
		Do ("click " + string.Format (item, id) + " " + method + " " + id);
		Assert.Equal (coinsAfter, CentralVariables.coinsValue);
		// On the hooks tab the dialog is checked only on a refusal; its absence after a paid hooks
		// purchase is not asserted.
		if (refused || dialog != "HooksOutOfCoins") Assert.Equal (refused, Shown (dialog));
	}

	void OpenTab (int coins, string tab) {
		Named ();
		CentralVariables.coinsValue = coins;
		Launch ();
		Do ("click MarketButton showMarketPlace", "click " + tab);
	}

	[Fact]
	public void HooksPanel_EachPackagePriceAndHooks_TooFewCoinsRefused () {
		OpenTab (41399, "HooksButton showHooksTab");
		// The package prices are 400, 1000, 2000, 8000 and 30000.
		Assert.Equal (new[] { "400 Coins", "1000 Coins", "2000 Coins", "8000 Coins", "30000 Coins" }, Labels ("HooksPkg{0}Coins", 5));
		// From 41399 coins and the starting 10 hooks: 41399 − 400 = 40999 with 15 hooks, then
		// −1000 = 39999 with 30, −2000 = 37999 with 75, and −8000 = 29999 with 275. So the
		// packages give 5, 15, 45 and 200 hooks.
		int[] coinsAfter = { 40999, 39999, 37999, 29999 }, hooksAfter = { 15, 30, 75, 275 };
		for (int id = 1; id <= 4; id++) {
			Buy ("HooksPkg{0}", "buyHooks", id, "HooksOutOfCoins", coinsAfter[id - 1]);
			Assert.Equal (hooksAfter[id - 1], CentralVariables.hooksLeft);
		}
		// 29999 is one coin short of the last package's 30000, so it is refused and nothing is
		// charged or added.
		Buy ("HooksPkg{0}", "buyHooks", 5, "HooksOutOfCoins", 29999, true);
		Assert.Equal (275, CentralVariables.hooksLeft);
		// The out-of-coins dialog is still up 3.8 s later and gone by 4.1 s.
		Wait (3.8f);
		Assert.True (Shown ("HooksOutOfCoins"));
		Wait (0.3f);
		Assert.False (Shown ("HooksOutOfCoins"));
		CentralVariables.coinsValue++;
		// With exactly 30000 the purchase goes through to 0 coins and adds 5000 hooks: 275 + 5000
		// = 5275, past the cap.
		Buy ("HooksPkg{0}", "buyHooks", 5, "HooksOutOfCoins", 0);
		Assert.Equal (5275, CentralVariables.hooksLeft);
		Assert.Equal (5275, Saved<int> ("hooksLeft"));
		Assert.Equal (0, Saved<int> ("coinsValue"));
	}

	[Fact]
	public void LinesPanel_BoughtTooFewOwnedAndFree_LabelsAndSelection () {
		OpenTab (7999, "LinesButton showLinesTab");
		Assert.Equal (new[] { "Purchased", "2000 Coins", "6000 Coins" }, Labels ("Line{0}Coins", 3));
		Assert.Equal ("Line01", Go ("LinesSelected").transform.parent.name);
		Buy ("Line0{0}", "buyLine", 2, "LinesOutOfCoins", 5999);
		Buy ("Line0{0}", "buyLine", 3, "LinesOutOfCoins", 5999, true);
		Assert.False (CentralVariables.purchasedRope_03);
		Assert.Equal (2, CentralVariables.selectedRope);
		CentralVariables.coinsValue++;
		Buy ("Line0{0}", "buyLine", 3, "LinesOutOfCoins", 0);
		Assert.Equal ("Line03", Go ("LinesSelected").transform.parent.name);
		Assert.Equal (new[] { "Purchased", "Purchased", "Purchased" }, Labels ("Line{0}Coins", 3));
		// Clicking a line already owned costs nothing and only selects it.
		Buy ("Line0{0}", "buyLine", 2, "LinesOutOfCoins", 0);
		Assert.Equal (2, CentralVariables.selectedRope);
		Buy ("Line0{0}", "buyLine", 1, "LinesOutOfCoins", 0);
		Assert.Equal (1, Saved<int> ("selectedRope"));
		Assert.True (Saved<bool> ("purchasedRope_02") && Saved<bool> ("purchasedRope_03"));
	}

	[Fact]
	public void JacketsPanel_PricesBonusPerJacket_OwnedNotCharged_TooFewRefused () {
		CentralVariables.purchasedJacket_03 = true;
		OpenTab (24499, "JacketsButton showCaptianJacketsTab");
		// Jacket 3 shows as purchased because it was set owned before the launch.
		Assert.Equal (new[] { "Purchased", "1500 Coins", "Purchased", "8000 Coins", "15000 Coins" }, Labels ("Jacket{0}Coins", 5));
		// The bonus per jacket is 0, 5, 10, 15 and 20 percent for jackets 1 to 5. Coins go 24499 −
		// 1500 = 22999, then − 8000 = 14999, one short of jacket 5's 15000.
		Buy ("Jacket_0{0}", "buyJacket", 2, "JacketsOutOfCoins", 22999);
		Assert.Equal (5, CentralVariables.jacketBonusPercentage);
		Buy ("Jacket_0{0}", "buyJacket", 4, "JacketsOutOfCoins", 14999);
		Assert.Equal (15, CentralVariables.jacketBonusPercentage);
		Buy ("Jacket_0{0}", "buyJacket", 5, "JacketsOutOfCoins", 14999, true);
		Assert.Equal (15, CentralVariables.jacketBonusPercentage);
		Assert.Equal (4, CentralVariables.selectedJacket);
		Assert.False (CentralVariables.purchasedJacket_05);
		CentralVariables.coinsValue++;
		Buy ("Jacket_0{0}", "buyJacket", 5, "JacketsOutOfCoins", 0);
		Assert.Equal (20, CentralVariables.jacketBonusPercentage);
		// Reselecting the owned jacket 3 charges nothing and sets the bonus back to its own 10.
		Buy ("Jacket_0{0}", "buyJacket", 3, "JacketsOutOfCoins", 0);
		Assert.Equal (10, CentralVariables.jacketBonusPercentage);
		Assert.Equal ("Jacket_03", Go ("JacketsSelected").transform.parent.name);
		Buy ("Jacket_0{0}", "buyJacket", 1, "JacketsOutOfCoins", 0);
		Assert.Equal (0, Saved<int> ("jacketBonusPercentage"));
		Assert.Equal (1, Saved<int> ("selectedJacket"));
		Assert.True (Saved<bool> ("purchasedJacket_05"));
		Assert.All (Labels ("Jacket{0}Coins", 5), l => Assert.Equal ("Purchased", l));
	}

	[Fact]
	public void BaitsPanel_PricesBonusPerBait_OwnedNotCharged_TooFewRefused () {
		CentralVariables.purchasedBait_03 = true;
		OpenTab (14499, "BaitsButton showBaitsTab");
		// Bait 3 is owned before the launch, and bait 4 costs 12000.
		Assert.Equal (new[] { "Purchased", "2500 Coins", "Purchased", "12000 Coins" }, Labels ("Bait{0}Coins", 4));
		// 14499 − 2500 = 11999, one coin short of bait 4. The bonuses are 0, 10, 20 and 30 for
		// baits 1 to 4.
		Buy ("Bait_0{0}", "buyBait", 2, "BaitsOutOfCoins", 11999);
		Assert.Equal (10, CentralVariables.baitBonusPercentage);
		Buy ("Bait_0{0}", "buyBait", 4, "BaitsOutOfCoins", 11999, true);
		Assert.Equal (10, CentralVariables.baitBonusPercentage);
		Assert.Equal (2, CentralVariables.selectedBait);
		CentralVariables.coinsValue++;
		Buy ("Bait_0{0}", "buyBait", 4, "BaitsOutOfCoins", 0);
		Assert.Equal (30, CentralVariables.baitBonusPercentage);
		Buy ("Bait_0{0}", "buyBait", 3, "BaitsOutOfCoins", 0);
		Assert.Equal (20, CentralVariables.baitBonusPercentage);
		Assert.Equal ("Bait_03", Go ("BaitsSelected").transform.parent.name);
		Buy ("Bait_0{0}", "buyBait", 1, "BaitsOutOfCoins", 0);
		Assert.Equal (0, Saved<int> ("baitBonusPercentage"));
		Assert.True (Saved<bool> ("purchasedBait_04"));
		Assert.Equal ("Purchased", TextOf ("Bait4Coins"));
	}

	[Fact]
	public void PulseGunPanel_PricesPerGun_OwnedNotCharged_TooFewRefused () {
		CentralVariables.purchasedGun_04 = true;
		OpenTab (15999, "PulseGunButton showPulseGunTab");
		Assert.Equal (new[] { "Purchased", "1000 Coins", "3000 Coins", "Purchased", "12000 Coins" }, Labels ("PulseGun{0}Coins", 5));
		Assert.Equal ("PulseGun01", Go ("PulseGunSelected").transform.parent.name);
		// 15999 − 1000 − 3000 = 11999, one coin short of gun 5's 12000; the refusal keeps gun 3
		// selected.
		Buy ("PulseGun0{0}", "buyPulseGun", 2, "PulseGunOutOfCoins", 14999);
		Buy ("PulseGun0{0}", "buyPulseGun", 3, "PulseGunOutOfCoins", 11999);
		Buy ("PulseGun0{0}", "buyPulseGun", 5, "PulseGunOutOfCoins", 11999, true);
		Assert.Equal (3, CentralVariables.selectedGun);
		CentralVariables.coinsValue++;
		Buy ("PulseGun0{0}", "buyPulseGun", 5, "PulseGunOutOfCoins", 0);
		Assert.Equal ("PulseGun05", Go ("PulseGunSelected").transform.parent.name);
		// Gun 4, owned before the launch, is selected at no charge.
		Buy ("PulseGun0{0}", "buyPulseGun", 4, "PulseGunOutOfCoins", 0);
		Assert.Equal (4, Saved<int> ("selectedGun"));
		Assert.True (Saved<bool> ("purchasedGun_05"));
		Assert.All (Labels ("PulseGun{0}Coins", 5), l => Assert.Equal ("Purchased", l));
	}

	[Fact]
	public void HookTimer_CreditKeepsPartInterval_Cap_DecreaseNeverBelowZeroAndStartsTimerOnce () {
		Named ();
		Launch ();
		HookTimerManager timer = HookTimerManager.Instance ();
		// The timer started three intervals and 100 s ago. Sync credits 4 + 3 = 7 and moves the
		// start forward by exactly three intervals, which keeps the 100 s already run: 600 − 100 =
		// 500 s, shown as 08:20, or 08:19 if a second passes.
		long start = DateTime.UtcNow.Ticks - 3 * Interval - 100 * TimeSpan.TicksPerSecond;
		CentralVariables.hooksLeft = 4;
		CentralVariables.hookTimerStart = start;
		timer.syncHook ();
		Assert.Equal (7, CentralVariables.hooksLeft);
		Assert.Equal (start + 3 * Interval, CentralVariables.hookTimerStart);
		Assert.Matches ("^08:(19|20)$", timer.leftHookTime ());

		CentralVariables.hooksLeft = 8;
		CentralVariables.hookTimerStart = DateTime.UtcNow.Ticks - 5 * Interval;
		// Five intervals on 8 hooks would give 13; sync stops at maxHooks, clears the start to 0
		// and shows no time text.
		timer.syncHook ();
		Assert.Equal (CentralConstants.maxHooks, CentralVariables.hooksLeft);
		Assert.Equal (0, CentralVariables.hookTimerStart);
		Assert.Equal ("", timer.leftHookTime ());

		long before = DateTime.UtcNow.Ticks;
		// The first decrease from the cap saves 9 hooks and starts the timer at the current time.
		timer.decreaseHook ();
		Assert.Equal (9, Saved<int> ("hooksLeft"));
		start = Saved<long> ("hookTimerStart");
		Assert.InRange (start, before, DateTime.UtcNow.Ticks);
		// A second decrease keeps the start of the timer already running.
		timer.decreaseHook ();
		Assert.Equal (8, CentralVariables.hooksLeft);
		Assert.Equal (start, CentralVariables.hookTimerStart);

		CentralVariables.hooksLeft = 0;
		// At zero, a decrease leaves the count at 0.
		timer.decreaseHook ();
		Assert.Equal (0, CentralVariables.hooksLeft);

		CentralVariables.hooksLeft = 5275;
		CentralVariables.hookTimerStart = 0;
		// Above the cap, a decrease takes one hook but does not start the timer.
		timer.decreaseHook ();
		Assert.Equal (5274, CentralVariables.hooksLeft);
		Assert.Equal (0, CentralVariables.hookTimerStart);
	}

	/// <summary>
	/// Fields of a round, not of progress, which must not come back from the save file. The last
	/// one, totalTurns, is left out of the scramble before the save.
	/// </summary>
	static readonly string[] RoundState = { "isGamePause", "blockPause", "isGameOver", "gameSuccess", "isUnderWater", "isPerfectThrow",
		"isCrabLost", "potValue", "shouldShowLoadedAd", "showBankAtLoad", "showMarketAtLoad", "showGameCompleteAtLoad", "totalTurns" };

	[Fact]
	public void SaveLoadRoundTrip_ProgressSurvivesRelaunch_RoundStateNotSaved () {
		// A name containing " = " must come back whole.
		CentralVariables.captainName = "Mara = Bell";
		CentralVariables.coinsValue = 1234;
		CentralVariables.hooksLeft = 7;
		CentralVariables.hookTimerStart = DateTime.UtcNow.Ticks - 5 * TimeSpan.TicksPerSecond;
		CentralVariables.currentLevel = 5;
		CentralVariables.currentSeason = 1;
		CentralVariables.selectedBoat = 4;
		CentralVariables.currentPlayerImage = 2;
		CentralVariables.selectedRope = CentralVariables.selectedBait = 2;
		CentralVariables.selectedJacket = 5;
		CentralVariables.selectedGun = 3;
		CentralVariables.purchasedRope_02 = CentralVariables.purchasedJacket_05 = CentralVariables.purchasedBait_02 = CentralVariables.purchasedGun_03 = true;
		CentralVariables.jacketBonusPercentage = 20;
		CentralVariables.baitBonusPercentage = 10;
		CentralVariables.playSounds = false;
		CentralVariables.tutorialCount = 2;
		CentralVariables.userTotalEarnedCoins = 98765;
		CentralVariables.gameCompleted = true;
		Launch ();
		// The round fields are changed before the save (an int 0 becomes 1) and again before the
		// relaunch (2). Expecting 2 afterwards shows that the relaunch did not bring back a saved
		// 1.
		foreach (string name in RoundState.Take (12)) {
			FieldInfo f = typeof(CentralVariables).GetField (name);
			f.SetValue (null, Scrambled (f.GetValue (null)));
		}
		Do ("click AboutButton showAbout", "toggle MusicToggle off");	// saves

		// Progress is changed in memory and must come back from the file; the round's state is changed
		// too and must stay as changed.
		Dictionary<FieldInfo, object> expected = new Dictionary<FieldInfo, object> ();
		foreach (FieldInfo f in typeof(CentralVariables).GetFields (BindingFlags.Public | BindingFlags.Static)) {
			object now = f.GetValue (null);
			// Float fields are treated as round state too, so they must not come back from the
			// file.
			bool round = RoundState.Contains (f.Name) || f.FieldType == typeof(float);
			f.SetValue (null, Scrambled (now));
			// Progress fields must return to their value at the save, while round fields must keep
			// the scrambled value.
			expected[f] = round ? f.GetValue (null) : now;
		}
		Launch ();
		foreach (KeyValuePair<FieldInfo, object> p in expected) {
			// The static object.Equals compares boxed values by value, so a boxed int 5 matches
			// another boxed 5.
			Assert.True (Equals (p.Value, p.Key.GetValue (null)), p.Key.Name + ": " + p.Value + " expected, " + p.Key.GetValue (null) + " after the relaunch");
		}
		// With a saved name, the relaunch opens the map.
		Assert.True (Shown ("MapPanel"));
		Assert.Equal ("Mara = Bell", TextOf ("PlayerName"));
	}

	[Fact]
	public void Bank_EachPackageCreditsItsCoinsOnlyWhenPaid_UnknownPackageNothing () {
		Named ();
		Launch ();
		Do ("click BankButton showBank");
		// The running total after each paid package is 20, 90, 340, 1240 and 4540.
		int[] coins = { 20, 70, 250, 900, 3300 };
		int total = 0;
		foreach (int c in coins) {
			// Each package is first tried unpaid, which must leave the total unchanged.
			AndroidBilling.answerPaid = false;
			Do ("click Buy" + c + "CoinsButton buy_" + c + "_coins");
			Assert.Equal (total, CentralVariables.coinsValue);
			AndroidBilling.answerPaid = true;
			Do ("click Buy" + c + "CoinsButton buy_" + c + "_coins");
			total += c;
			Assert.Equal (total, CentralVariables.coinsValue);
			Assert.Equal (total.ToString (), TextOf ("BankCoins"));
		}
		// An unknown product id, passed straight to the bank script, credits nothing.
		Find<BankMenuScript> ().callForAndroidIAB ("coins_999");
		Assert.Equal (total, CentralVariables.coinsValue);
	}
}
