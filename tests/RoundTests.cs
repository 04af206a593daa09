/*
 * Drives whole rounds of the game through the GameTest harness and checks scene objects, the
 * shared static fields of CentralVariables, the saved progress file and captured log text. Small
 * helpers look up the gameplay script, audio sources, the deck hand's animator state, live clones
 * and saved keys. Play starts a level from a fresh save, and Dive adds the intro wait, a throw and
 * further play. Each test sets CentralVariables fields before loading a level, then advances time
 * with Wait and acts through Throw and Cmd taps, clicks and hits. The first group follows what a
 * player does; the second pins the scoring, meter, panel, recommendation, streak, ad and impact
 * rules.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>A round in PlayScene: a test of each thing a player does there, then the rules they rest on.</summary>
public class RoundTests : GameTest {

	/// <summary>
	/// Looked up on every access rather than stored, so after a level reloads it returns the
	/// current scene's gameplay script and not a destroyed one.
	/// </summary>
	static GameplayScript Gp { get { return Find<GameplayScript> (); } }
	/// <summary>
	/// Tests read clip, lastOneShot, isPlaying and mute from the returned source to see what played
	/// and when.
	/// </summary>
	static AudioSource Src (string name) { return Go (name).GetComponent<AudioSource> (); }
	/// <summary>
	/// The deck hand's animator state serves as the throw result: null before any throw, then
	/// "missed", "success", "perfect" or "idle", as the tests below expect.
	/// </summary>
	static string Deck { get { return Go ("DeckHand").GetComponent<Animator> ().playingState; } }

	// The active clones whose name starts so, in scene order.
	static GameObject[] Clones (string prefix) {
		// Unity appends "(Clone)" to instantiated copies, so the suffix check keeps only spawned
		// objects. The activeInHierarchy filter drops deactivated ones, so counts reflect only
		// what is live.
		return EngineHost.SceneObjects ().Where (g => g.name.StartsWith (prefix) && g.name.EndsWith ("(Clone)") && g.activeInHierarchy).ToArray ();
	}

	/// <summary>
	/// Splitting yields one more piece than there are separators. For example, "a x a" split on "a"
	/// gives 3 pieces, so 2. Tests use this to prove a log line was written exactly once.
	/// </summary>
	static int Count (string text, string part) { return text.Split (new[] { part }, StringSplitOptions.None).Length - 1; }

	string Saved (string key) {
		// Lines are key=value. Matching on the key plus "=" keeps one key from matching a longer
		// one that starts the same way. First throws when the key is absent, which fails the test.
		return File.ReadAllLines (Path.Combine (saveDir, "progress.txt")).First (l => l.StartsWith (key + "=")).Substring (key.Length + 1);
	}

	// This level (and season) from a new save, so an earlier round's saved level doesn't stand.
	void Play (int level, int season = 0) {
		string file = Path.Combine (saveDir, "progress.txt");
		if (File.Exists (file)) File.Delete (file);
		// These are static fields, so values left by an earlier test would otherwise carry into
		// this round.
		CentralVariables.currentSeason = season;
		CentralVariables.recommendedHideCount = 0;
		PlayLevel (level);
	}

	// Past the Day N intro, the throw at this angle, then seconds of play.
	void Dive (int level, float angle, float seconds) {
		// The 1.1 s wait clears the Day N intro, which the first test shows is gone after that
		// wait. The angle decides missed, success or perfect, as the meter tests lay out.
		PlayLevel (level);
		Wait (1.1f);
		Throw (angle);
		Wait (seconds);
	}

	// ---- What a player does ----

	[Fact]
	public void RoundStart_RecommendedOnFourthRound_ThenIntro_TutorialOnLevel0 () {
		// A hide count of 3 makes this round open the recommended panel and pause before the
		// intro. Day 3 for level 2 shows the day shown is the level plus one.
		CentralVariables.recommendedHideCount = 3;
		PlayLevel (2);
		Assert.True (Shown ("PanelRecommendedItems") && CentralVariables.isGamePause);
		Cmd ("click CloseRecommendedButton closeRecommendedDialog");
		Assert.False (Shown ("PanelRecommendedItems"));
		Assert.Equal ("Day 3", TextOf ("DayNumber"));
		Wait (1.1f);
		Assert.False (Shown ("PanelLevelIntro") || CentralVariables.isGamePause);

		// Level 0 with tutorialCount 2 skips both the recommended panel and the intro, even with
		// the hide count at 3. The tutorial then raises the count to 3.
		CentralVariables.recommendedHideCount = 3;
		CentralVariables.tutorialCount = 2;
		PlayLevel (0);
		Assert.False (Shown ("PanelRecommendedItems") || Shown ("PanelLevelIntro"));
		Assert.True (Shown ("PanelTutorialAboveWater") && CentralVariables.isGamePause);
		Assert.Equal (3, CentralVariables.tutorialCount);
		// The above-water tutorial clears itself and unpauses after about 5 s without input.
		Wait (5.1f);
		Assert.False (Shown ("PanelTutorialAboveWater") || CentralVariables.isGamePause);
		Throw (300f);
		Wait (2.5f);
		Assert.True (Shown ("PanelTutorialUnderWater"));	// the third tutorial round shows both panels
	}

	[Fact]
	public void Throw_MissCostsHookAndRestarts_PerfectSetsFire () {
		PlayLevel (1);
		Wait (1.1f);
		GameObject round = Go ("GameController");
		Cmd ("tap 640 700");	// in the top sixth: no throw
		Wait (0.2f);
		Assert.Null (Deck);
		// 200 lies below level 1's success arc, which starts at 287.75 per the meter test. The
		// throw misses and costs a hook.
		Throw (200f);
		Assert.Equal ("missed", Deck);
		Assert.Equal (9, CentralVariables.hooksLeft);
		Wait (1.5f);
		Assert.True (Shown ("PanelWrongHookThrow"));
		Wait (3.1f);
		// The stored GameController being null while a new one is shown means the level was
		// reloaded after the wrong-throw panel.
		Assert.True (round == null && Shown ("GameController") && !Shown ("PanelWrongHookThrow"));
		Wait (1.1f);
		// 323.9 sits at the centre of level 1's perfect window of 323.875 +- 5.
		Throw (323.9f);
		Assert.Equal ("perfect", Deck);
		Assert.True (Shown ("PerfectText") && CentralVariables.isPerfectThrow);
		Wait (1.5f);
		Assert.True (Shown ("BouyFire"));
		Wait (1.1f);
		Assert.True (CentralVariables.isUnderWater);
	}

	[Fact]
	public void FrozenHook_OnIcyLevel_AfterFreezeTime () {
		PlayLevel (11);
		GameObject round = Go ("GameController");
		// After the intro, 11.5 s is still short of the freeze and 13 s is past it, so this level
		// freezes between those times.
		Wait (1.1f + 11.5f);
		Assert.False (Shown ("MeterIce"));
		Wait (1.5f);
		Assert.True (Shown ("MeterIce") && CentralVariables.isGameOver);
		// A frozen hook ends the round and costs a hook, as a miss does.
		Assert.Equal (9, CentralVariables.hooksLeft);
		Wait (3.1f);
		Assert.True (Shown ("PanelHookFrozen"));
		Wait (3.1f);
		Assert.True (round == null && Shown ("GameController") && !Shown ("MeterIce"));
	}

	[Fact]
	public void WeatherThunderSkyAndWideScreen () {
		PlayLevel (9);
		Assert.Single (Clones ("Rain_26_heavy"));
		Assert.Equal ("sky_04", Go ("Sky").GetComponent<SpriteRenderer> ().sprite.name);
		// Level 9 widens the sea and back water along x; the test pins the exact factors 1.2 and
		// 1.35.
		Assert.Equal (1.2f, Go ("Sea").transform.localScale.x, 3);
		Assert.Equal (1.35f, Go ("WaterBack").transform.localScale.x, 3);
		Bloom bloom = Go ("MainCamera").GetComponent<Bloom> ();
		int flashes = 0;
		bool was = false;
		// Only false-to-true changes of bloom.enabled are counted, so a blink lasting several
		// frames counts once.
		for (int i = 0; i < 300; i++) {	// 10 s: thunder at 5 s and 9 s, each a double blink
			Wait (Frame);
			if (bloom.enabled && !was) flashes++;
			was = bloom.enabled;
		}
		Assert.Equal (4, flashes);
		// StartsWith lets any of the numbered thunder clips pass.
		Assert.StartsWith ("thunderSound_0", Src ("EffectsSound").lastOneShot.name);
		Assert.Single (Clones ("thunder_lightening"));
	}

	[Fact]
	public void Dive_PlacedByLevel_FishByLevel () {
		Dive (3, 300f, 2.6f);	// success on level 3; under water 2.6 s after the tap
		Assert.Equal ("success", Deck);
		Assert.True (CentralVariables.isUnderWater);
		Assert.Equal ("underWaterSound01", Src ("AmbientSound").clip.name);
		// The overlay fades to black and back within a few frames. The alpha is therefore sampled
		// every frame and its maximum kept; the last value alone could miss the full black.
		Material overlay = Go ("CameraOverlay").GetComponent<SpriteRenderer> ().material;
		float darkest = 0f;
		for (int i = 0; i < 18; i++) {
			Wait (Frame);
			darkest = Math.Max (darkest, overlay.color.a);
		}
		Assert.Equal (1f, darkest);
		Assert.Equal (-20f - 7.4f, Go ("MainCamera").transform.position.y, 2);	// -(3 * 0.8) - 5 below the scene
		Assert.Equal (-7.4f, Go ("Rope").transform.localPosition.y, 2);
		Wait (3.5f);
		// Another 3.5 s on, the overlay has cleared, and the camera and rope have begun to rise
		// from their lowest point.
		Assert.Equal (0f, overlay.color.a);
		Assert.True (Go ("MainCamera").transform.position.y > -27.4f && Go ("Rope").transform.localPosition.y > -7.4f);
		GameObject[] fish = Clones ("Fish");
		Assert.Equal (6, fish.Length);
		// Fish speed is 3.2 x screen aspect x 0.8, plus 0.1 per fish index. At 1280x720, fish 1
		// gives 3.2 x 1.778 x 0.8 = 4.551 and fish 4 gives 4.851.
		float ratio = 1280f / 720f;
		foreach (GameObject f in fish) {
			// The type digit follows the four letters "Fish", so "Fish3(Clone)" gives index 2.
			int index = int.Parse (f.name.Substring (4, 1)) - 1;
			Assert.InRange (index, 0, 3);	// level 3 weighs fish 1 to 4 only
			Assert.Equal (3.2f * ratio * 0.8f + index * 0.1f, f.GetComponent<UW_FishScript> ().fishSpeed, 3);
		}
	}

	[Fact]
	public void Pulse_SizedByGun_TapsTurnFish_OneReplacement () {
		// Gun 3 decides the pulse's collider radius of 0.4 and its tint of (64, 255, 128).
		CentralVariables.selectedGun = 3;
		Dive (9, 315f, 8.5f);	// all 8 fish out, from the weights of level 9 (fish 3 to 6)
		Cmd ("tap 640 360");
		Wait (Frame);
		GameObject pulse = Go ("Pulse(Clone)");
		Assert.Equal (0.4f, pulse.GetComponent<CircleCollider2D> ().radius);
		Color c = pulse.GetComponent<SpriteRenderer> ().color;
		Assert.True (Math.Abs (c.r - 64f / 255f) < 1e-4 && c.g == 1f && Math.Abs (c.b - 128f / 255f) < 1e-4);
		Assert.Equal ("pulseSound", Src ("EffectsSound").lastOneShot.name);
		// A fish that needs two taps lets one hit be checked without turning it.
		GameObject fish = Clones ("Fish").First (f => f.GetComponent<UW_FishScript> ().tapsToTurn == 2);
		UW_FishScript fs = fish.GetComponent<UW_FishScript> ();
		bool right = fs.moveRight;
		float speed = fs.fishSpeed;
		Assert.Equal ("TwoPoints", fs.healthBar.GetComponent<Image> ().sprite.name);
		int n = Clones ("Fish").Length;
		// The first hit only lowers the health bar from two points to one; direction is unchanged.
		Cmd ("hit " + fish.name + " Pulse(Clone)");
		Assert.Equal (right, fs.moveRight);
		Assert.Equal ("OnePoint", fs.healthBar.GetComponent<Image> ().sprite.name);
		pulse.SendMessage ("OnTriggerEnter2D", fish.GetComponent<Collider2D> ());	// as hit does, before its frame
		Assert.Equal ("fishTappedSound", Src ("EffectsSound").lastOneShot.name);
		// The turn shows on the next frame. The direction flips, speed rises by 1.5, and one
		// replacement fish is added.
		Wait (Frame);
		Assert.NotEqual (right, fs.moveRight);
		Assert.Equal (speed + 1.5f, fs.fishSpeed, 4);
		Assert.Equal (n + 1, Clones ("Fish").Length);
		// Two more hits on the same, already turned fish add no further fish, so each fish brings
		// at most one replacement.
		Cmd ("hit " + fish.name + " Pulse(Clone)", "hit " + fish.name + " Pulse(Clone)");
		Assert.Equal (n + 1, Clones ("Fish").Length);
	}

	[Fact]
	public void Strikes_DropCrabs_FadeCage_BreakRopeBelowHalf () {
		Dive (7, 320f, 7f);	// bairdi: each crab's worth is 36, so the 80 % line is crossed on the second of three passes
		GameObject fish = Clones ("Fish")[0];
		Go ("RopeLine").SendMessage ("OnTriggerEnter2D", fish.GetComponent<Collider2D> ());	// 60 x (impact + 4) / 4 + 2, 77 or 92: no crab yet
		Assert.StartsWith ("fishCreak_0", Src ("EffectsSound").lastOneShot.name);	// before a frame where a new fish calls
		// 2400 is level 7's full bairdi pot, untouched by the rope strike.
		Assert.Equal (2400, CentralVariables.potValue);
		Assert.Empty (Clones ("FallingCrab"));
		Assert.Equal (16, Clones ("CageCrab").Length);
		Cmd ("hit " + fish.name + " Cage");	// 200 x (impact + 2) / 2 + 2, 302 or 402: one crab drops, three crabs' worth lost
		Assert.Single (Clones ("FallingCrab"));
		// 2400 - 2292 = 108, that is 3 x 36. Losing a crab also sets isCrabLost and drops the pot
		// text's green channel to 0.1.
		Assert.Equal (2292, CentralVariables.potValue);
		Assert.True (CentralVariables.isCrabLost);
		Assert.Equal (0.1f, Go ("PotValue").GetComponent<Text> ().color.g, 3);
		// The lines are 80, 70 and 60 % of 2400. Cage hits continue, at most 9 per line, until the
		// pot falls below each line; each line crossed fades three cage crabs, 16 to 13, 10 and 7.
		int[] lines = { 1920, 1680, 1440 };
		for (int l = 0; l < 3; l++) {
			for (int i = 0; i < 9 && CentralVariables.potValue >= lines[l]; i++) Cmd ("hit " + fish.name + " Cage");
			Assert.Equal (13 - 3 * l, Clones ("CageCrab").Length);
		}
		Assert.NotNull (Go ("joint3").GetComponent<ConfigurableJoint> ());
		// Below half the pot, 1200, the rope joint is removed and the round is lost; the fail
		// panel follows within 3 s.
		for (int i = 0; i < 9 && CentralVariables.potValue >= 1200; i++) Cmd ("hit " + fish.name + " Cage");
		Assert.Null (Go ("joint3").GetComponent<ConfigurableJoint> ());
		Assert.Equal (9, CentralVariables.hooksLeft);
		Assert.False (CentralVariables.gameSuccess);
		Wait (3f);
		Assert.True (Shown ("PanelLevelFail"));
	}

	[Fact]
	public void RoundWon_SuccessPanel_CoinsLevelSaved_LeaderboardAndStreak () {
		CentralVariables.tutorialCount = 3;
		CentralVariables.coinsValue = 100;
		CentralVariables.firstThrowSuccessCount = 2;
		// Level 0's pot is 1060: gold 800, blue 120, red 140.
		string log = Capture (() => Dive (0, 322.75f, 26.5f));	// perfect; the rope rises 16.6 at 0.8 a second
		Assert.True (Shown ("PanelLevelSuccess") && CentralVariables.gameSuccess && !CentralVariables.isUnderWater);
		Assert.True (Go ("MainCamera").transform.position.y == 0f && !Shown ("Meter") && Deck == "idle");
		string[] rows = { "Gold King Crabs Value", "$800", "Blue King Crabs Value", "$120", "Red King Crabs Value", "$140", "Fire Hook Bonus", "50%" };
		for (int i = 0; i < 4; i++) {
			Assert.Equal (rows[2 * i], TextOf ("SuccessRow" + (i + 1)));
			Assert.Equal (rows[2 * i + 1], TextOf ("SuccessValue" + (i + 1)));
		}
		// The perfect throw adds the 50% Fire Hook bonus: 1060 + 530 = 1590. Added to the 100
		// starting coins, that gives 1690.
		Assert.Equal ("$1,590", TextOf ("SuccessPot"));
		Assert.Equal ("$1,690", TextOf ("SuccessBalance"));
		Assert.Equal ("1690", Saved ("coinsValue"));
		// Winning level 0 saves currentLevel as 1.
		Assert.Equal ("1", Saved ("currentLevel"));
		Assert.Equal ("gameSuccessSound", Src ("AmbientSound").lastOneShot.name);
		// The leaderboard gets the pot before the bonus, 1060, exactly once. The first-throw
		// streak of 2 becomes 3 and reports its achievement.
		Assert.Equal (1, Count (log, "Social.ReportScore 1060 total_earnings"));
		Assert.Contains ("Social.ReportProgress hook_latch_3_turns", log);
	}

	[Fact]
	public void RoundLost_FailPanel_RecommendedEveryFifth_AdWhenDue () {
		CentralVariables.coinsValue = 12345;
		CentralVariables.recommendedShowCount = 3;
		// At turnCount 4 an ad is due when the round starts, so one request is logged while the
		// level loads.
		CentralVariables.turnCount = 4;
		string log = Capture (() => PlayLevel (1));
		Assert.Equal (1, Count (log, "MoPub: requestInterstitalAd interstitial_android"));
		Wait (1.1f);
		// Marking the interstitial as loaded lets the fail panel show it.
		MoPubAndroidManager.INTERSTITIAL_AD_STATE = MoPubAndroidManager.INTERSTITIAL_STATES.INTERSTITIAL_STATE_SUCCEEDED;
		log = Capture (() => { Gp.showFailedPanel (); Wait (Frame); });
		Assert.True (Shown ("PanelLevelFail"));
		Assert.Equal ("$12,345", TextOf ("FailBalance"));
		Assert.False (Shown ("PanelRecommendedItems"));
		Assert.Equal (1, Count (log, "MoPub: showInterstitalAd"));
		Assert.Equal (MoPubAndroidManager.INTERSTITIAL_STATES.INTERSTITIAL_STATE_FAILED, MoPubAndroidManager.INTERSTITIAL_AD_STATE);	// the shown ad is used up
		// Showing the ad resets turnCount to 0.
		Assert.Equal (0, CentralVariables.turnCount);
		// On this second fail the recommended panel opens instead of an ad, and its show count
		// resets to 0.
		log = Capture (() => { Gp.showFailedPanel (); Wait (Frame); });
		Assert.True (Shown ("PanelRecommendedItems"));
		Assert.Equal ("2000", TextOf ("ItemPrice1"));
		Assert.Equal (0, CentralVariables.recommendedShowCount);
		Assert.DoesNotContain ("MoPub", log);
	}

	[Fact]
	public void OutOfHooks_BuyWithCoins_CloseResumesOrGoesToMenu_BuyCoinsOpensBank () {
		CentralVariables.hooksLeft = 2;
		CentralVariables.coinsValue = 500;
		PlayLevel (1);
		Assert.True (Shown ("PanelNoHooksLeft") && CentralVariables.isGamePause);
		Assert.False (Shown ("PanelRecommendedItems"));
		// Pack 1 trades 400 coins for 5 hooks: 2 to 7 hooks, 500 to 100 coins. The new count is
		// saved at once.
		Cmd ("click HookPack1Button purchaseHooks 1");
		Assert.Equal (7, CentralVariables.hooksLeft);
		Assert.Equal (100, CentralVariables.coinsValue);
		Assert.True (Shown ("HooksPurchased"));
		Assert.Equal ("7", Saved ("hooksLeft"));
		// With 100 coins pack 2 can't be bought; the out-of-coins note shows and hooks stay at 7.
		Cmd ("click HookPack2Button purchaseHooks 2");
		Assert.True (Shown ("NoHooksOutOfCoins"));
		Assert.Equal (7, CentralVariables.hooksLeft);
		// Closing the panel with hooks in hand resumes the round, and a throw works.
		Cmd ("click CloseNoHooksButton close");
		Assert.False (Shown ("PanelNoHooksLeft") || CentralVariables.isGamePause);
		Throw (300f);
		Assert.Equal ("success", Deck);

		// The 0 is saved so the reloaded level reads it. With no hooks, closing the panel leaves
		// the round for the map.
		CentralVariables.hooksLeft = 0;
		CentralVariables.SaveToFile ();
		PlayLevel (1);
		Cmd ("click CloseNoHooksButton close");
		Assert.True (Shown ("MapPanel") && !Shown ("GameController"));
		// Starting level 2 from the map without hooks brings the panel back, and its buy-coins
		// button opens the bank.
		Cmd ("click Level2 loadGameplayWithLevelNumber 1", "click NoHooksBuyCoinsButton buyCoins");
		Assert.True (Shown ("BankPanel"));
	}

	[Fact]
	public void Hud_PauseResume_BlockedPause_NextLevel_Menu_Map () {
		PlayLevel (1);
		Wait (1.1f);
		Transform needle = Go ("MeterNeedle").transform;
		Cmd ("click PauseButton PauseGame");
		Assert.True (Shown ("PausePanel") && CentralVariables.isGamePause);
		// While paused the meter needle keeps its angle; after resume it moves again.
		float z = needle.localRotation.eulerAngles.z;
		Wait (0.5f);
		Assert.Equal (z, needle.localRotation.eulerAngles.z);
		Cmd ("click ResumeButton ResumeGame");
		Assert.False (Shown ("PausePanel") || CentralVariables.isGamePause);
		Assert.NotEqual (z, needle.localRotation.eulerAngles.z);
		Throw (200f);	// a miss blocks pausing
		Cmd ("click PauseButton PauseGame");
		Assert.False (Shown ("PausePanel") || CentralVariables.isGamePause);
		// The success panel is opened directly. Next level goes from level 1 to level 2, shown as
		// Day 3.
		Gp.showSuccessPanel ();
		Cmd ("click NextLevelButton gotoLoadingMenu");
		Assert.Equal ("Day 3", TextOf ("DayNumber"));
		Wait (1.1f);
		// Menu from the pause panel goes to the map and clears the pause flag, so it doesn't carry
		// into the next round.
		Cmd ("click PauseButton PauseGame", "click PauseMenuButton MenuButton");
		Assert.True (Shown ("MapPanel") && !Shown ("GameController"));
		Assert.False (CentralVariables.isGamePause);
		Cmd ("click Level3 loadGameplayWithLevelNumber 2");
		Gp.showFailedPanel ();
		Cmd ("click FailMapButton openMap");
		Assert.True (Shown ("MapPanel") && !Shown ("GameController"));
	}

	[Fact]
	public void Sounds_FollowSettingsAndPause () {
		// With music off the ambient track stays silent, while water and rain still play.
		CentralVariables.playMusic = false;
		PlayLevel (1);
		AudioSource ambient = Src ("AmbientSound"), water = Src ("WaterSound"), fx = Src ("EffectsSound");
		Assert.False (ambient.isPlaying);
		Assert.True (water.isPlaying && Src ("RainSound").isPlaying);
		Assert.Equal ("aboveWaterSound02", water.clip.name);
		Wait (1.1f);
		Cmd ("click PauseButton PauseGame");
		// Pause mutes the water and effects sources, and resume unmutes them.
		Assert.True (water.mute && fx.mute);
		Cmd ("click ResumeButton ResumeGame");
		Assert.False (water.mute || fx.mute);
		Throw (300f);
		Assert.Equal ("ropeThrowSound", fx.lastOneShot.name);
		// Settings change mid-round. With sounds off no new one-shot plays, so the last one stays
		// the rope throw. With music on, the underwater ambient plays after the dive.
		CentralVariables.playSounds = false;
		CentralVariables.playMusic = true;
		Wait (7f);	// landed, dived, fish came, a pulse: no one-shots with sounds off
		Cmd ("tap 640 360");
		Assert.True (CentralVariables.isUnderWater && Clones ("Fish").Length > 0 && Shown ("Pulse(Clone)"));
		Assert.Equal ("ropeThrowSound", fx.lastOneShot.name);
		Assert.Equal ("underWaterSound01", ambient.clip.name);
		Assert.True (ambient.isPlaying);
	}

	[Fact]
	public void Motion_MenuZoomClouds_CrabsRock_JellyfishTurns_FishSwimAndLeave () {
		CentralVariables.captainName = "Mara";
		Launch ();
		Transform menu = Go ("MenuManager").transform, clouds = Go ("Clouds").transform;
		Wait (1.2f);
		// The menu starts zoomed in at scale 1.4, raised by 200, and has settled there after 1.2
		// s.
		Assert.Equal (1.4f, menu.localScale.x, 3);
		Assert.Equal (200f, menu.localPosition.y, 1);
		float cx = clouds.position.x;
		Wait (1f);
		Assert.Equal (cx - 10f, clouds.position.x, 1);	// 10 a second
		Cmd ("click MenuManager zoomOut");
		Wait (1.3f);
		Assert.Equal (1f, menu.localScale.x, 3);
		Assert.Equal (1f, menu.localPosition.y, 1);
		// Clouds placed past -2100 wrap around to x 2100 on the next frame.
		clouds.localPosition = new Vector3 (-2100.5f, 0f, 0f);
		Wait (Frame);
		Assert.Equal (2100f, clouds.localPosition.x);

		PlayLevel (1);
		Transform crab = Clones ("CageCrab")[0].transform;
		float lo = 360f, hi = -360f;
		for (int i = 0; i < 30; i++) {
			Wait (Frame);
			float a = crab.localRotation.eulerAngles.z;
			// Unity reports euler angles in 0..360. Angles above 180 are mapped to negative, so a
			// small rock around 0 isn't read as a 350-degree span.
			a = a > 180f ? a - 360f : a;
			lo = Math.Min (lo, a);
			hi = Math.Max (hi, a);
		}
		Assert.InRange (hi - lo, 9.9f, 10.1f);	// 5 either side of where it lay

		Transform jelly = Go ("Jellyfish").transform;
		float x0 = jelly.localPosition.x;
		Wait (Frame);
		// The sign of one frame's move gives the jellyfish's direction. Placed just inside 10 that
		// way, it must turn back within half a second and stay inside 10.
		float dir = Math.Sign (jelly.localPosition.x - x0);
		jelly.localPosition = new Vector3 (dir * 9.99f, 0f, 0f);
		Wait (0.5f);
		Assert.True (Math.Abs (jelly.localPosition.x) < 10f && Math.Sign (jelly.localPosition.x - dir * 9.99f) == -dir);

		// Adds one fish directly, without waiting for the spawner.
		Find<UW_FishController> ().addFish ();
		Wait (Frame);
		GameObject fish = Clones ("Fish")[0];
		UW_FishScript fs = fish.GetComponent<UW_FishScript> ();
		Transform ft = fish.transform;
		float fx = ft.localPosition.x;
		Wait (0.5f);
		Assert.Equal (fs.moveRight, ft.localPosition.x > fx);
		// A fish faces its direction through an x scale of +-0.8, which is -0.8 when moving right.
		Assert.Equal (fs.moveRight ? -0.8f : 0.8f, ft.localScale.x);
		// The health bar follows the fish in screen space, 40 pixels above the fish's screen
		// point.
		Vector3 bar = fs.healthBar.transform.position, screen = Go ("MainCamera").GetComponent<Camera> ().WorldToScreenPoint (ft.position);
		Assert.Equal (screen.y + 40f, bar.y, 2);
		// Past 19 from the centre in its direction, the fish is destroyed with its health bar, and
		// another fish takes its place.
		ft.localPosition = new Vector3 (fs.moveRight ? 18.99f : -18.99f, ft.localPosition.y, 0f);
		Wait (Frame);
		Assert.True (fish == null && fs.healthBar == null);
		Assert.Single (Clones ("Fish"));
	}

	// ---- The rules the round rests on ----

	[Fact]
	public void Score_PotAndCrabLoss_PerLevelBand () {
		// Level bands: level 0 holds king crabs, level 7 bairdi and level 14 snow crabs, each with
		// its own full pot.
		int[] levels = { 0, 7, 14 }, pots = { 1060, 2400, 2500 };
		for (int i = 0; i < 3; i++) {
			Play (levels[i]);
			Wait (Frame);
			Assert.Equal (pots[i], CentralVariables.potValue);
			Assert.Equal (pots[i].ToString (), TextOf ("PotValue"));
			float[] species = { CentralVariables.goldCrabValue, CentralVariables.blueCrabValue, CentralVariables.redCrabValue, CentralVariables.bairdiCrabValue, CentralVariables.snowCrabValue };
			Assert.Equal (i == 0 ? new float[] { 800, 120, 140, 0, 0 } : i == 1 ? new float[] { 0, 0, 0, 2400, 0 } : new float[] { 0, 0, 0, 0, 2500 }, species);
			// Removes one crab's worth from the pot.
			Find<ScoreScript> ().decreaseScore (1);
			int lost = pots[i] - CentralVariables.potValue;
			if (i == 0) Assert.Contains (lost, new[] { 50, 84, 112 });	// one king crab: 5 x 10, 7 x 12 or 8 x 14
			else Assert.Equal (i == 1 ? 36 : 12, lost);	// bairdi 3 x 6, snow 1.5 x 4, both doubled
		}
	}

	[Fact]
	public void Score_FadingThresholdsOnce_LossBelowHalfOnly_OneHookAtMost () {
		Play (11);	// 3600 of bairdi at 36 a crab: the loss line 1800, fading below 2880, 2520 and 2160
		ScoreScript score = Find<ScoreScript> ();
		// Crabs removed per call, and whether that call crosses a new fading line. 19 x 36 = 684
		// takes 3600 to 2916, still above 2880. Two more reach 2844 and cross it; one more, 2808,
		// crosses nothing. Nine reach 2484, past 2520; eight reach 2196; two reach 2124, past
		// 2160; nine reach 1800.
		int[] crabs = { 19, 2, 1, 9, 8, 2, 9 }, fades = { 0, 1, 0, 1, 0, 1, 0 };
		for (int i = 0; i < crabs.Length; i++) Assert.Equal (fades[i], score.decreaseScore (crabs[i]));
		Assert.Equal (1800, CentralVariables.potValue);	// exactly on the line: still on
		Assert.Equal (10, CentralVariables.hooksLeft);
		Assert.NotNull (Go ("joint3").GetComponent<ConfigurableJoint> ());
		// One more crab takes the pot to 1764, below half, and the call returns 1. The joint
		// removal and the lost hook show on the next frame.
		Assert.Equal (1, score.decreaseScore (1));
		Assert.Equal (1764, CentralVariables.potValue);
		Wait (Frame);
		Assert.Null (Go ("joint3").GetComponent<ConfigurableJoint> ());
		Assert.Equal (9, CentralVariables.hooksLeft);
		// Once the rope has broken, further losses leave the pot alone and take no second hook.
		Assert.Equal (0, score.decreaseScore (3));
		Assert.Equal (1764, CentralVariables.potValue);
		Assert.Equal (9, CentralVariables.hooksLeft);
	}

	string Outcome (float angle) {
		// Called before each throw, so a whole list of angles can be thrown one after another in
		// the same round.
		Find<AW_MeterScript> ().initValues ();
		Throw (angle);
		return Deck;
	}

	[Fact]
	public void Meter_SuccessArcAndPerfectWindow_ByLevelSeasonAndAddon () {
		Play (1);	// the arc from 287.75, perfect 323.875 +- 5
		Wait (1.1f);
		// The angles come in pairs either side of each edge. 287.2 misses and 288.3 succeeds
		// around 287.75; 318.4/319.4 and 328.4/329.4 straddle 318.875 and 328.875.
		Assert.Equal (new[] { "missed", "success", "success", "perfect", "perfect", "success", "success" },
			new[] { 287.2f, 288.3f, 318.4f, 319.4f, 328.4f, 329.4f, 359.5f }.Select (Outcome).ToArray ());
		Play (12);	// from 312.5, perfect 336.25
		Wait (1.1f);
		Assert.Equal (new[] { "missed", "success", "perfect" }, new[] { 311.9f, 313f, 336.3f }.Select (Outcome).ToArray ());
		Play (1, 2);	// season 3: perfect 323.875 +- 2
		Wait (1.1f);
		Assert.Equal (new[] { "success", "perfect", "perfect", "success" }, new[] { 321.5f, 322.2f, 325.6f, 326.3f }.Select (Outcome).ToArray ());
		Play (1);
		AW_MeterScript meter = Find<AW_MeterScript> ();
		meter.setAddonValue (0.03f);	// paused by the intro: not taken
		Wait (1.1f);
		Assert.Equal ("success", Outcome (300f));
		meter.initValues ();
		// At the 0.04 clamp the arc start moves by 18 degrees (287.75 to 305.75) and the perfect
		// centre by 9 (323.875 to 332.875).
		meter.setAddonValue (0.1f);	// clamped to 0.04: the arc from 305.75, perfect 332.875
		Assert.Equal (0.04f, meter.overlayAddonValue);
		Assert.Equal (new[] { "missed", "success", "perfect" }, new[] { 305.2f, 306.3f, 332.9f }.Select (Outcome).ToArray ());
		Assert.Equal (332.875f, Go ("PerfectArea").transform.localRotation.eulerAngles.z, 1);
	}

	[Fact]
	public void Meter_SwingsFasterByLevelAndSeason () {
		float[] speeds = new float[3];
		int[][] runs = { new[] { 1, 0 }, new[] { 12, 0 }, new[] { 1, 2 } };
		for (int i = 0; i < 3; i++) {
			Play (runs[i][0], runs[i][1]);
			Wait (1.1f);
			speeds[i] = Find<AW_MeterScript> ().hookSpeed;
		}
		Assert.Equal (8f, speeds[0], 1);
		Assert.Equal (10f, speeds[1], 1);
		Assert.Equal (10f, speeds[2], 1);	// season 3 adds 2 to the level's speeds
	}

	[Fact]
	public void Meter_FreezesOnIcyLevelsOnly_AfterTheSeasonsFreezeTime () {
		// Level 10 doesn't freeze even after 8 s, past season 3's 6 s; level 12 freezes and takes
		// a hook.
		Play (10, 2);
		Wait (1.1f + 8f);
		Assert.False (Shown ("MeterIce"));
		Assert.Equal (10, CentralVariables.hooksLeft);
		Play (12, 2);	// season 3 freezes after 6 s
		Wait (1.1f + 5.5f);
		Assert.False (Shown ("MeterIce"));
		Wait (2f);
		Assert.True (Shown ("MeterIce"));
		Assert.Equal (9, CentralVariables.hooksLeft);
	}

	[Fact]
	public void SuccessPanel_RowsWithoutGaps_BonusesAddedNotCompounded () {
		CentralVariables.coinsValue = 500;
		CentralVariables.jacketBonusPercentage = 10;
		CentralVariables.baitBonusPercentage = 20;
		Play (7);	// bairdi only
		Wait (1.1f);
		// Pot and perfect flag are set directly, so the panel works from known inputs.
		CentralVariables.potValue = 2000;
		CentralVariables.isPerfectThrow = true;
		Gp.showSuccessPanel ();
		Wait (Frame);
		// Only the bonuses that apply get rows, filled from the top with no gaps; the fifth row
		// stays empty.
		string[] rows = { "Bairdi Crabs Value", "$2,000", "Jacket Bonus", "10%", "Bait Bonus", "20%", "Fire Hook Bonus", "50%", "", "" };
		for (int i = 0; i < 5; i++) {
			Assert.Equal (rows[2 * i], TextOf ("SuccessRow" + (i + 1)));
			Assert.Equal (rows[2 * i + 1], TextOf ("SuccessValue" + (i + 1)));
		}
		Assert.Equal ("$3,600", TextOf ("SuccessPot"));	// 2000 + 200 + 400 + 1000
		// 500 coins + 3600 = 4100, and the new balance is saved.
		Assert.Equal (4100, CentralVariables.coinsValue);
		Assert.Equal ("$4,100", TextOf ("SuccessBalance"));
		Assert.Equal ("4100", Saved ("coinsValue"));
		// Winning level 7 saves currentLevel as 8.
		Assert.Equal ("8", Saved ("currentLevel"));
	}

	[Fact]
	public void Recommended_ChoosesCategories_PurchaseTakenOnce () {
		CentralVariables.recommendedHideCount = 3;
		CentralVariables.coinsValue = 3000;
		PlayLevel (1);
		RecommendedManager rm = Find<RecommendedManager> ();
		// Joins with commas the prices of the visible recommendation slots, in slot order.
		Func<string> prices = () => string.Join (",", Enumerable.Range (1, 3).Where (i => Shown ("RecommendedItem" + i)).Select (i => TextOf ("ItemPrice" + i)));
		Assert.Equal ("2000,1500,2500", prices ());	// all tiers equal: rope, jacket, bait; the gun is dropped
		CentralVariables.selectedRope = 2;	// rope above jacket: the rope is dropped
		rm.selectRecommendedItems ();
		Assert.Equal ("1500,2500,1000", prices ());
		CentralVariables.selectedJacket = 2;
		CentralVariables.selectedGun = 2;	// rope and jacket level, gun above bait: the gun is dropped
		rm.selectRecommendedItems ();
		Assert.Equal ("6000,4000,2500", prices ());
		CentralVariables.selectedRope = 3;	// maxed rope and jacket leave bait and gun, in two slots
		CentralVariables.selectedJacket = 5;
		CentralVariables.selectedBait = 1;
		CentralVariables.selectedGun = 2;
		rm.selectRecommendedItems ();
		Assert.Equal ("2500,3000", prices ());
		// The second click on the bought item changes nothing: one 3000 purchase takes coins to 0
		// and the gun to 3.
		Cmd ("click RecommendedItem2 buyItem 2", "click RecommendedItem2 buyItem 2");
		Assert.Equal (0, CentralVariables.coinsValue);
		Assert.Equal (3, CentralVariables.selectedGun);
		Assert.True (CentralVariables.purchasedGun_03);
		Assert.Equal ("Purchased", TextOf ("ItemPrice2"));
		Assert.Equal ("0", Saved ("coinsValue"));
		Assert.False (Shown ("RecommendedOutOfCoins"));
		// Bait costs 2500 with 0 coins, so the out-of-coins note shows and bait stays at 1.
		Cmd ("click RecommendedItem1 buyItem 1");
		Assert.True (Shown ("RecommendedOutOfCoins"));
		Assert.Equal (1, CentralVariables.selectedBait);
	}

	[Fact]
	public void Streaks_FirstThrows_3_5_7_NoCrabLost_1_3_5_FromLevel8 () {
		PlayLevel (8);
		Wait (1.1f);
		Throw (310f);	// the first throw of level 8 lands
		GameplayScript gp = Gp;
		// Marks the round won and runs the end of the above-water animation, returning what that
		// logged.
		Func<string> end = () => { CentralVariables.gameSuccess = true; return Capture (gp.AboveWaterAnimationComplete); };
		// Level 8's first-throw success starts both streaks at 1. Only the one-level no-crab-lost
		// progress is reported.
		Assert.Equal ("Social.ReportProgress no_crab_lost_1_level 100", end ().Trim ());
		for (int n = 2; n <= 7; n++) {
			// Each pass moves to a new level, 9 to 14, so both streaks grow by one per pass.
			CentralVariables.currentLevel = 7 + n;
			gp.ThrowHookSuccess ();
			string log = end ();
			Assert.Equal (n, CentralVariables.firstThrowSuccessCount);
			Assert.Equal (n, CentralVariables.noCrabsLostLevelCount);
			Assert.Equal (n % 2 == 1, log.Contains ("hook_latch_" + n + "_turns"));
			Assert.Equal (n == 3 || n == 5, log.Contains ("no_crab_lost_" + n + "_level"));
			Assert.Equal ((n % 2 == 1 ? 1 : 0) + (n == 3 || n == 5 ? 1 : 0), Count (log, "ReportProgress"));
		}
		gp.ThrowHookSuccess ();	// again on the same level: counted once
		end ();
		Assert.Equal (7, CentralVariables.firstThrowSuccessCount);
		Assert.Equal (7, CentralVariables.noCrabsLostLevelCount);
		// A miss resets the first-throw streak to 0.
		gp.ThrowHookMissed ();
		Assert.Equal (0, CentralVariables.firstThrowSuccessCount);
		CentralVariables.currentLevel = 15;
		// An impact past 300 drops a crab, so the no-crab-lost streak resets when the round ends.
		Find<UW_CrabController> ().addImpact (301f);	// a crab lost
		end ();
		Assert.Equal (0, CentralVariables.noCrabsLostLevelCount);
		CentralVariables.currentLevel = 16;
		CentralVariables.isCrabLost = false;
		end ();
		Assert.Equal (1, CentralVariables.noCrabsLostLevelCount);
		// On level 7 the no-crab streak is reset and not reported.
		CentralVariables.currentLevel = 7;
		Assert.DoesNotContain ("no_crab", end ());
		Assert.Equal (0, CentralVariables.noCrabsLostLevelCount);
	}

	[Fact]
	public void Ads_RequestedOnceDue_DeferredUntilLoaded_TurnsReset () {
		CentralVariables.turnCount = 3;	// due from totalTurns - 1 = 4
		// The miss raises turnCount to 4, but nothing is requested during this round.
		string log = Capture (() => { PlayLevel (1); Wait (1.1f); Throw (200f); Wait (1.6f); });
		Assert.True (Shown ("PanelWrongHookThrow"));
		Assert.Equal (4, CentralVariables.turnCount);
		Assert.DoesNotContain ("MoPub", log);
		log = Capture (() => Wait (3.1f));	// the next round starts due
		Assert.Equal ("MoPub: requestInterstitalAd interstitial_android", log.Trim ());
		// The due round's miss sets shouldShowLoadedAd and resets turnCount to 0.
		log = Capture (() => { Wait (1.1f); Throw (200f); Wait (1.6f); });
		Assert.True (Shown ("PanelWrongHookThrow") && CentralVariables.shouldShowLoadedAd);
		Assert.Equal (0, CentralVariables.turnCount);
		Assert.DoesNotContain ("MoPub", log);	// still loading: no second request
		MoPubAndroidManager.INTERSTITIAL_AD_STATE = MoPubAndroidManager.INTERSTITIAL_STATES.INTERSTITIAL_STATE_SUCCEEDED;
		log = Capture (() => Wait (3.5f));	// shown once loaded, then the next round is not due
		Assert.Equal ("MoPub: showInterstitalAd", log.Trim ());
		Assert.False (CentralVariables.shouldShowLoadedAd);
	}

	[Fact]
	public void Strike_ImpactScaledByLineSeasonAndLevel () {
		// A fish of impact 1 on the cage: 300 x line x season + 2 x level; on the rope: 75 x line x season
		// + 2 x level; a crab drops past 300. Runs: level, line, season, rope (1) or cage (0), hits, crabs.
		int[][] runs = { new[] { 0, 1, 0, 0, 1, 0 }, new[] { 1, 1, 0, 0, 1, 1 }, new[] { 1, 2, 0, 0, 1, 0 }, new[] { 0, 1, 1, 0, 1, 1 },
			new[] { 20, 3, 2, 0, 1, 1 }, new[] { 20, 1, 0, 1, 2, 0 }, new[] { 20, 1, 0, 1, 3, 1 } };
		foreach (int[] r in runs) {
			CentralVariables.selectedRope = r[1];
			CentralVariables.tutorialCount = 3;
			Play (r[0], r[2]);
			Wait (1.1f);
			Find<UW_FishController> ().addFish ();
			Wait (Frame);
			GameObject fish = Clones ("Fish")[0];
			// impactValue is forced to 1, so only line, season and level set the strike's size.
			fish.GetComponent<UW_FishScript> ().impactValue = 1;
			for (int i = 0; i < r[4]; i++) Cmd ("hit " + fish.name + (r[3] == 1 ? " RopeLine" : " Cage"));
			Assert.Equal (r[5], Clones ("FallingCrab").Length);
		}
	}
}
