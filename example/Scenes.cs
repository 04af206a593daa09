// The game's scenes, built in code as the engine would load them from scene files: objects, tags,
// scripts and the references between them, with blank placeholders for art and sound.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's object tree when the engine asks for it by name, adding the game's scripts
/// and setting their public fields to the objects, texts, images and prefabs they use. Load picks
/// the scene by name and counts every call. Menu, Play and Tab build the larger scenes from small
/// helpers, each of which creates an object, parents it, adds a component and returns the result.
/// Many fields are set by name through reflection (Set, Has, Fill), so renaming a script field
/// means renaming it here as well.
/// </summary>
public static class Scenes {

	// The method a UI event calls when a toggle or input field changes (Unity's onValueChanged / onEndEdit).
	internal static readonly Dictionary<string, string> Events = new Dictionary<string, string> {
		{ "MusicToggle", "toggleMusic" }, { "SoundsToggle", "toggleSounds" }, { "NameField", "captNameInput" } };

	/// <summary>
	/// Raised once per Load call, unknown names included. Runner reads it around each frame and
	/// runs up to four more frames while a frame raises it, so a command that loads a scene returns
	/// with that scene started.
	/// </summary>
	internal static int loads;	// scenes built so far

	/// <summary>
	/// The engine calls this through EngineHost.sceneLoader, which Runner's Boot sets. StartScene
	/// and LoadingScene each hold a single object with one script.
	/// </summary>
	public static void Load(string name) {
		loads++;
		switch (name) {
		case "StartScene": Go("StartGame").AddComponent<StartGameScript>(); break;
		case "MenuScene": Menu(); break;
		case "LoadingScene": Go("Loading").AddComponent<LoadingSceneScript>(); break;
		case "PlayScene": Play(); break;
		default: Console.WriteLine("no scene " + name); break;
		}
	}

	/// <summary>
	/// UI objects get a RectTransform in place of a plain Transform. SetParent with false keeps the
	/// child's local position as set, and a null parent leaves the object at the scene root.
	/// </summary>
	static GameObject Go(string name, GameObject parent = null, bool ui = false) {
		var go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		return go;
	}
	static GameObject Ui(string name, GameObject parent) { return Go(name, parent, true); }
	static GameObject Off(GameObject go) { go.SetActive(false); return go; }
	static GameObject Tagged(GameObject go, string tag) { go.tag = tag; return go; }
	static T Add<T>(string name, GameObject parent) where T : Component { return Go(name, parent).AddComponent<T>(); }
	static Image Img(string name, GameObject parent) { return Ui(name, parent).AddComponent<Image>(); }
	/// <summary>
	/// A button is an Image plus a Button, with no script of its own. Runner's click walks up from
	/// it to the first ancestor whose own scripts have the named method, so CloseAboutButton
	/// reaches AboutMenuScript on AboutPanel.
	/// </summary>
	static GameObject Btn(string name, GameObject parent) { var b = Img(name, parent).gameObject; b.AddComponent<Button>(); return b; }
	static Text Txt(string name, GameObject parent, string text = "") {
		var t = Ui(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}
	/// <summary>
	/// Panels start inactive. A non-empty text adds a child Text named after the panel, so
	/// Panel("PausePanel", gc, "Paused") makes PausePanel with a child PausePanelText that reads
	/// Paused. An empty text adds no child.
	/// </summary>
	static GameObject Panel(string name, GameObject parent, string text) {
		var p = Off(Ui(name, parent));
		if (text != "") Txt(name + "Text", p, text);
		return p;
	}
	static void Btns(GameObject parent, params string[] names) { foreach (var n in names) Btn(n, parent); }
	/// <summary>
	/// Reaches public fields only, by exact name. For a name the script lacks, GetField returns
	/// null and SetValue throws, so optional fields are checked with Has first.
	/// </summary>
	static void Set(object s, string field, object value) { s.GetType().GetField(field).SetValue(s, value); }
	static bool Has(object s, string field) { return s.GetType().GetField(field) != null; }

	// Blank art and sound: every unset Sprite or AudioClip field gets a placeholder named after it.
	static void Fill(MonoBehaviour s) {
		// Fields that already hold a value, and fields of any other type, are left alone. Each
		// asset is loaded by the field's own name.
		foreach (var f in s.GetType().GetFields()) {
			if (f.GetValue(s) != null) continue;
			if (f.FieldType == typeof(Sprite)) f.SetValue(s, Resources.Load<Sprite>(f.Name));
			else if (f.FieldType == typeof(AudioClip)) f.SetValue(s, Resources.Load<AudioClip>(f.Name));
		}
	}

	static void Menu() {
		// The root is tagged MenuManager and carries the menu's scripts, so buttons placed
		// directly under it reach MenuManagerScript's methods.
		var root = Tagged(Ui("MenuManager", null), "MenuManager");
		var mm = root.AddComponent<MenuManagerScript>();
		root.AddComponent<HomeMenuAnimationScript>().clouds = Ui("Clouds", root);
		// A single AudioSource is started here and shared: HomepageSoundScript gets it below, and
		// BankMenuScript gets it as mainSoundSource.
		var music = root.AddComponent<AudioSource>();
		music.clip = Resources.Load<AudioClip>("menu_music");
		music.Play();
		root.AddComponent<HomepageSoundScript>().mainAudioSource = music;
		Btns(root, "MapButton", "AboutButton", "MarketButton", "BankButton", "ProfileButton", "AchievementsButton", "LeaderboardButton");

		var card = Ui("PlayerCard", root);
		// The same PlayerInfoScript is both the card's script and MenuManagerScript's playerInfo.
		var pi = mm.playerInfo = card.AddComponent<PlayerInfoScript>();
		Fill(pi);
		pi.playerImage = Img("PlayerImage", card);
		pi.playerName = Txt("PlayerName", card);
		pi.shipImage = Img("ShipImage", card);
		pi.shipName = Txt("ShipName", card);
		mm.seasonNumber = Txt("SeasonText", root, "Season 1");
		var bar = Ui("HooksBar", root);
		var hc = bar.AddComponent<HooksMenuController>();
		hc.hooksCount = Txt("HooksCount", bar);
		hc.currentTime = Txt("NextHookTime", bar);
		hc.totalCoins = Txt("TotalCoins", bar);

		var about = mm.AboutPanel = Off(Ui("AboutPanel", root));
		var ab = about.AddComponent<AboutMenuScript>();
		// Both scripts share each Toggle. Its name must be a key in Events, because Runner's
		// toggle command looks the method up by object name and calls toggleMusic or toggleSounds
		// from the toggle upwards.
		mm.menuMusicToggle = ab.musicToggle = Ui("MusicToggle", about).AddComponent<Toggle>();
		mm.menuSoundsToggle = ab.soundsToggle = Ui("SoundsToggle", about).AddComponent<Toggle>();
		Btns(about, "RateButton", "EmailButton", "LikeButton", "TermsButton", "PrivacyButton", "CloseAboutButton");

		// Not named "Level…": its script takes every object so named, from itself down, as a level icon.
		var map = mm.LevelPanel = Off(Ui("MapPanel", root));
		var le = map.AddComponent<LevelEventListner>();
		// One grey icon per level, Level1 to Level21 since totalLevels is 21, all direct children
		// of the map panel.
		for (int i = 1; i <= CentralConstants.totalLevels; i++) Img("Level" + i, map).sprite = Resources.Load<Sprite>("point-grey");
		le.shipHolder = Ui("ShipHolder", map);
		le.ship = Ui("MenuShip", le.shipHolder);
		le.ship.AddComponent<Image>();
		Fill(mm.menuShip = le.ship.AddComponent<menuShipScript>());
		le.embarkSprite = Img("EmbarkSign", map).gameObject;
		le.embarkText = Txt("EmbarkText", map, "Embark").gameObject;

		var market = mm.MarketplacePanel = Off(Ui("MarketplacePanel", root));
		var tm = market.AddComponent<TabbedMenuScript>();
		// TabbedMenuScript and MarketMenuScript share the panel, so buttons under it can reach
		// methods of either.
		market.AddComponent<MarketMenuScript>().marketTotalCoins = Txt("MarketCoins", market);
		tm.marketTitle = Txt("MarketTitle", market);
		tm.Description = Txt("MarketDescription", market);
		tm.HooksButton = Btn("HooksButton", market);
		tm.LinesButton = Btn("LinesButton", market);
		tm.CaptianJacketsButton = Btn("JacketsButton", market);
		tm.BaitsButton = Btn("BaitsButton", market);
		tm.PulseGunButton = Btn("PulseGunButton", market);
		Btn("MarketBackButton", market);
		tm.HolderPanel = Ui("HolderPanel", market);
		// Each tab is its own root-level prefab. For example, the lines tab yields the items
		// Line01 to Line03 with the price Texts Line1Coins to Line3Coins, because the two name
		// patterns differ.
		tm.HooksTab = Tab("HooksTab", typeof(HooksPanelScript), "HooksPkg{0}", "HooksPkg{0}Coins", 5, "Hooks");
		tm.LinesTab = Tab("LinesTab", typeof(LinesPanelScript), "Line0{0}", "Line{0}Coins", 3, "Lines");
		tm.CaptianJacketsTab = Tab("CaptianJacketsTab", typeof(JacketsPanelScript), "Jacket_0{0}", "Jacket{0}Coins", 5, "Jackets");
		tm.BaitsTab = Tab("BaitsTab", typeof(BaitsPanelScript), "Bait_0{0}", "Bait{0}Coins", 4, "Baits");
		tm.PulseGunTab = Tab("PulseGunTab", typeof(PulseGunScript), "PulseGun0{0}", "PulseGun{0}Coins", 5, "PulseGun");

		var bank = mm.BankPanel = Off(Ui("BankPanel", root));
		var bm = bank.AddComponent<BankMenuScript>();
		Fill(bm);
		bm.mainSoundSource = music;
		mm.menuBankTotalCoins = bm.bankTotalCoins = Txt("BankCoins", bank);
		Btns(bank, "Buy20CoinsButton", "Buy70CoinsButton", "Buy250CoinsButton", "Buy900CoinsButton", "Buy3300CoinsButton", "BankBackButton");

		var prof = mm.ProfilePanel = Off(Ui("ProfilePanel", root));
		var pm = prof.AddComponent<ProfileManagerScript>();
		// Named NameField so that, after Runner's type command sets the text, Events sends the
		// change to captNameInput on ProfileManagerScript.
		pm.nameField = Ui("NameField", prof).AddComponent<InputField>();
		pm.boatName = Txt("BoatName", prof);
		// Each boat button holds an overlay Image, stored in the fields boatOverlay1 to
		// boatOverlay6. The avatars below are plain Images rather than buttons.
		for (int i = 1; i <= 6; i++) Set(pm, "boatOverlay" + i, Img("BoatOverlay" + i, Btn("Boat" + i, prof)));
		for (int i = 1; i <= 6; i++) Set(pm, "jacketOverlay" + i, Img("JacketOverlay" + i, Btn("CaptainJacket" + i, prof)));
		for (int i = 1; i <= 6; i++) Set(pm, "avatarOverlay" + i, Img("AvatarOverlay" + i, Img("Avatar" + i, prof).gameObject));
		pm.errorDialog = Panel("ProfileError", prof, "Please enter your name, captain");
		// The corner close button shows once a name is saved; the done button is always there.
		pm.closeButton = Btn("CloseProfileButton", prof);
		Btn("ProfileDoneButton", prof);

		var done = mm.gameCompleteDialog = Off(Ui("GameCompleteDialog", root));
		done.AddComponent<Menu_CompleteScript>().completedText = Txt("CompleteText", done);
		// A separate tagged root object. Play builds its own as well.
		Tagged(Go("GCManager"), "GCManager").AddComponent<GCManager>();
	}

	// A market tab prefab: items named by itemName with their price Texts, the selection mark, the
	// bank button and the out-of-coins dialog, each set on the script's field of that name.
	static GameObject Tab(string name, Type script, string itemName, string coinsName, int n, string prefix) {
		// Built without a parent as its own root, then made into a prefab at the end.
		var tab = Ui(name, null);
		var s = tab.AddComponent(script);
		for (int i = 1; i <= n; i++) {
			var item = Img(string.Format(itemName, i), tab).gameObject;
			item.AddComponent<Button>();
			// The item object is set only when the script has a field of the item's name. Every
			// price Text field must exist, because Set throws otherwise.
			if (Has(s, item.name)) Set(s, item.name, item);
			Set(s, string.Format(coinsName, i), Txt(string.Format(coinsName, i), item));
		}
		if (Has(s, "selectedImage")) Set(s, "selectedImage", Img(prefix + "Selected", tab).gameObject);
		Btn(prefix + "BankButton", tab);
		Set(s, "outOfCoinsDialog", Panel(prefix + "OutOfCoins", tab, "Not enough coins"));
		return EngineHost.MakePrefab(tab);
	}

	static void Play() {
		// Tagged MainCamera and placed at z -10. CameraScript and the underwater camera controller
		// sit on the same object.
		var cam = Tagged(Go("MainCamera"), "MainCamera");
		cam.transform.position = new Vector3(0f, 0f, -10f);
		cam.AddComponent<Camera>().orthographicSize = 7.68f;
		var cs = cam.AddComponent<CameraScript>();
		cs.cameraOverlay = Add<SpriteRenderer>("CameraOverlay", cam);
		var ucc = cam.AddComponent<UW_CameraController>();
		cam.AddComponent<Bloom>().enabled = false;

		// AW_DeckHandScript finds this object by the tag gameplaySoundManager to play its success
		// and fail sounds.
		var snd = Tagged(Go("SoundManager"), "gameplaySoundManager");
		var gs = snd.AddComponent<GamplaySoundsScript>();
		Fill(gs);
		gs.SoundSource01 = Add<AudioSource>("AmbientSound", snd);
		gs.SoundSource02 = Add<AudioSource>("WaterSound", snd);
		gs.SoundSource03 = Add<AudioSource>("RainSound", snd);
		gs.SoundSource04 = Add<AudioSource>("WindSound", snd);
		gs.CreaturesSoundSource = Add<AudioSource>("EffectsSound", snd);

		// Above water: weather, sky, sea, the deckhand, the buoy and the meter.
		var w = Go("Weather").AddComponent<AW_WeatherScript>();
		w.gameCamera = cam;
		// Every public GameObject field that is still unset gets a prefab of a sprite object named
		// after the field. gameCamera is set first, so this loop skips it.
		foreach (var f in w.GetType().GetFields())
			if (f.FieldType == typeof(GameObject) && f.GetValue(w) == null)
				f.SetValue(w, EngineHost.MakePrefab(Add<SpriteRenderer>(f.Name, null).gameObject));
		var sky = Go("Sky");
		sky.AddComponent<SpriteRenderer>();
		Fill(sky.AddComponent<AW_SkyScript>());
		var sea = Go("Sea");
		var st = sea.AddComponent<AW_StretchScript>();
		st.water_above_back = Go("WaterBack", sea).transform;
		st.water_above_front = Go("WaterFront", sea).transform;
		var deck = Go("DeckHand");
		// The deckhand and jacket scripts play states on their own object's Animator, so the
		// Animator goes on here and the scripts are added later.
		deck.AddComponent<Animator>();
		var jacket = Go("DeckHandJacket", deck);
		jacket.AddComponent<Animator>();
		var bouy = Go("Bouy");
		bouy.AddComponent<AW_BouyScript>().fire = Off(Go("BouyFire", bouy));
		var meter = Go("Meter");
		var ms = meter.AddComponent<AW_MeterScript>();
		ms.hook = Go("MeterNeedle", meter);
		ms.overlay = Add<SpriteRenderer>("MeterOverlay", meter).gameObject;
		ms.perfectArea = Go("PerfectArea", meter);
		ms.meterIce = Off(Go("MeterIce", meter));

		// Under water, below the surface scene.
		var uw = Tagged(Go("UnderWater"), "UnderWaterController");
		uw.transform.position = new Vector3(0f, -20f, 0f);
		var uc = uw.AddComponent<UW_Controller>();
		uc.uw_camera = ucc;
		ucc.undergroundScene = uw.transform;
		var fc = uc.uw_fishes = Go("FishController", uw).AddComponent<UW_FishController>();
		fc.cameraPosition = cam.transform;
		// All eight fish prefabs share one health bar prefab.
		var bar = EngineHost.MakePrefab(Img("HealthBar", null).gameObject);
		fc.fishesPrefab = new GameObject[8];
		for (int i = 0; i < 8; i++) {
			var fish = Go("Fish" + (i + 1));
			fish.AddComponent<SpriteRenderer>();
			fish.AddComponent<CircleCollider2D>();
			var fs = fish.AddComponent<UW_FishScript>();
			Fill(fs);
			fs.healthBar = bar;
			// Integer division raises the values with the index. tapsToTurn is 1 for Fish1 to
			// Fish3, 2 for Fish4 to Fish6 and 3 for Fish7 and Fish8. impactValue runs 1, 1, 2, 2,
			// 3, 3, 4, 4.
			fs.tapsToTurn = 1 + i / 3;
			fs.impactValue = 1 + i / 2;
			fc.fishesPrefab[i] = EngineHost.MakePrefab(fish);
		}
		var pulse = Go("Pulse");
		pulse.AddComponent<UW_PulseScript>();
		pulse.AddComponent<CircleCollider2D>();
		pulse.AddComponent<SpriteRenderer>();
		fc.PulseAnimation = EngineHost.MakePrefab(pulse);

		// The rope: joints "joint1".."joint6" (the third breaks), the rope part and the cage below.
		var rope = Go("Rope", uw);
		uc.uw_rope = rope.AddComponent<UW_RopeController>();
		var rr = rope.AddComponent<UW_RopeRenderer>();
		rr.ropeMaterial = Resources.Load<Material>("rope");
		rr.ropeTextures = new Texture[] { Resources.Load<Texture>("rope_break_01"), Resources.Load<Texture>("rope_break_02"), Resources.Load<Texture>("rope_break_03") };
		for (int i = 1; i <= 6; i++) {
			var joint = Go("joint" + i, rope);
			// The joints are spaced one unit apart going down, from joint1 at local y 6 to joint6
			// at y 1.
			joint.transform.localPosition = new Vector3(0f, 7f - i, 0f);
			joint.AddComponent<SpriteRenderer>();
			joint.AddComponent<Rigidbody>();
			if (i != 3) continue;
			joint.AddComponent<ConfigurableJoint>();
			rr.breakingPoint = joint;
			// RopeLine, like the cage, fish and pulse, carries a collider, so Runner's hit can
			// name it as the touching object.
			Go("RopeLine", joint).AddComponent<UW_RopeScript>().gameObject.AddComponent<CircleCollider2D>();
		}
		var cageBody = Go("CageBody", rope);
		cageBody.AddComponent<Rigidbody>();
		cageBody.AddComponent<ConfigurableJoint>();
		Go("Cage", cageBody).AddComponent<UW_CageScript>().gameObject.AddComponent<CircleCollider2D>();
		var crabs = Tagged(Go("CrabController", cageBody), "CrabController").AddComponent<UW_CrabController>();
		crabs.crabsWithoutScript = new GameObject[5];
		crabs.crabsWithScript = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			var c = Go("CageCrab" + (i + 1));
			c.AddComponent<SpriteRenderer>();
			c.AddComponent<UW_CrabStaticScript>();
			crabs.crabsWithoutScript[i] = EngineHost.MakePrefab(c);
			c = Go("FallingCrab" + (i + 1));
			c.AddComponent<SpriteRenderer>();
			c.AddComponent<Rigidbody2D>();
			c.AddComponent<UW_CrabScript>();
			crabs.crabsWithScript[i] = EngineHost.MakePrefab(c);
		}
		crabs.fallingCrabsHolders = Go("FallingCrabs", uw).transform;
		var bg = uc.uw_background = Go("Background", uw).AddComponent<UW_bgController>();
		bg.myCamera = cam.transform;
		bg.background = Add<SpriteRenderer>("SeaBackground", bg.gameObject).transform;
		bg.underWaterSand = Add<SpriteRenderer>("SeaSand", bg.gameObject).transform;
		bg.underWaterBase = Add<SpriteRenderer>("SeaBed", bg.gameObject).transform;
		bg.topSprite = Add<SpriteRenderer>("SeaTop", bg.gameObject).transform;
		Add<SpriteRenderer>("Jellyfish", uw).gameObject.AddComponent<UW_JellyFishScript>();

		// The round's controller and its HUD and panels.
		var gc = Tagged(Ui("GameController", null), "GameController");
		var gp = gc.AddComponent<GameplayScript>();
		gc.AddComponent<ScoreScript>().rope = rr;
		var hud = gc.AddComponent<HUDEventListner>();
		gp.gameCamera = cs;
		gp.deckHand = deck.AddComponent<AW_DeckHandScript>();
		gp.jacket = jacket.AddComponent<AW_JacketScript>();
		gp.meter = meter;
		gp.bouy = bouy;
		gp.potText = Txt("PotText", gc, "Pot");
		gp.potValue = Txt("PotValue", gc);
		gp.hooksValue = Txt("HooksValue", gc);
		Btn("PauseButton", gc);
		Tagged(Ui("FishHealthPanel", gc), "FishHealthPanel");
		gp.perfectText = Off(Txt("PerfectText", gc, "Perfect Throw!").gameObject);
		hud.pausePanel = Panel("PausePanel", gc, "Paused");
		// The pause panel has no script, so clicks on its buttons reach the game controller's
		// scripts.
		Btns(hud.pausePanel, "ResumeButton", "PauseMenuButton");

		var win = gp.panelLevelSuccess = Panel("PanelLevelSuccess", gc, "Pot hauled!");
		var ls = win.AddComponent<LevelSuccessPanel>();
		for (int i = 1; i <= 6; i++) {
			// Twelve fields, Text1_text to Text6_text and Text1_value to Text6_value, are set by
			// name and must all exist.
			Set(ls, "Text" + i + "_text", Txt("SuccessRow" + i, win));
			Set(ls, "Text" + i + "_value", Txt("SuccessValue" + i, win));
		}
		ls.potValue = Txt("SuccessPot", win);
		ls.balanceValue = Txt("SuccessBalance", win);
		Btns(win, "NextLevelButton", "SuccessMapButton");
		var fail = gp.panelLevelFail = Panel("PanelLevelFail", gc, "The line broke!");
		fail.AddComponent<LevelFailPanel>().balanceValue = Txt("FailBalance", fail);
		Btns(fail, "RetryButton", "FailMapButton");
		gp.panelHookFrozen = Panel("PanelHookFrozen", gc, "The hook froze! One hook lost.");
		gp.panelHookFrozen.AddComponent<HookLostPanel>();
		gp.panelWrongHookThrow = Panel("PanelWrongHookThrow", gc, "Missed the buoy! One hook lost.");
		gp.panelWrongHookThrow.AddComponent<HookLostPanel>();
		var noHooks = gp.panelNoHooksLeft = Panel("PanelNoHooksLeft", gc, "You are out of hooks");
		var oh = noHooks.AddComponent<OutOfHooksManager>();
		oh.totalCoinsText = Txt("NoHooksCoins", noHooks);
		oh.outOfCoinsDialog = Panel("NoHooksOutOfCoins", noHooks, "Not enough coins");
		oh.hooksPurchased = Panel("HooksPurchased", noHooks, "Hooks purchased");
		Btns(noHooks, "HookPack1Button", "HookPack2Button", "HookPack3Button", "CloseNoHooksButton", "NoHooksBuyCoinsButton");
		gp.panelTutorialAboveWater = Panel("PanelTutorialAboveWater", gc, "Tap when the needle is in the arc to hook the buoy");
		Btn("TutorialOkButton", gp.panelTutorialAboveWater);
		gp.panelTutorialUnderWater = Panel("PanelTutorialUnderWater", gc, "Tap the sea life to keep it off the rope and the pot");
		Btn("UnderWaterTutorialOkButton", gp.panelTutorialUnderWater);
		gp.panelLevelIntro = Panel("PanelLevelIntro", gc, "");
		gp.dayNumber = Txt("DayNumber", gp.panelLevelIntro);

		// Built with Ui rather than Panel, so this panel starts active, and its caption Text is
		// added separately.
		var rec = gp.panelRecommendedItems = Ui("PanelRecommendedItems", gc);
		var rm = rec.AddComponent<RecommendedManager>();
		Fill(rm);
		Txt("PanelRecommendedItemsText", rec, "Recommended for you");
		rm.items = new GameObject[3];
		rm.items_images = new Image[3];
		rm.items_prices = new Text[3];
		rm.items_descriptions = new Text[3];
		for (int i = 0; i < 3; i++) {
			var item = rm.items[i] = Btn("RecommendedItem" + (i + 1), rec);
			rm.items_images[i] = Img("ItemImage" + (i + 1), item);
			rm.items_prices[i] = Txt("ItemPrice" + (i + 1), item);
			rm.items_descriptions[i] = Txt("ItemDescription" + (i + 1), item);
		}
		rm.userCoins = Txt("RecommendedCoins", rec);
		rm.outOfCoinsDialog = Panel("RecommendedOutOfCoins", rec, "Not enough coins");
		Btns(rec, "CloseRecommendedButton", "RecommendedMarketButton", "RecommendedBuyCoinsButton");
		Tagged(Go("GCManager"), "GCManager").AddComponent<GCManager>();
	}
}
