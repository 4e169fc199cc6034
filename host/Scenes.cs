// The scenes, laid out as the Unity editor would: objects, the project's scripts with their public
// fields set, blank placeholders for art and sound, and the buttons bound to the handlers the scripts
// offer. GUI items sit at viewport points (0..1) with a pixel size; the screen is 1280 x 800.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Each builder sets the scripts' fields directly. Many handlers are lambdas over locals such as
/// mm, gs, gm, dh or daily that are still null when the button is made and are only assigned
/// further down; this works because a lambda reads the variable when the button is clicked, after
/// the builder has finished.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Reg("Boot", Boot);
		Reg("Menu", Menu);
		Reg("GunSelection", GunSel);
		Reg("LoadingScene", Loading);
		Reg("Theme1Level1", () => Mission(1));
		Reg("Theme2Level1", () => Mission(2));
		// The standalone store: page2 0 puts the three unlock buttons in a third row at y .15, and
		// gunShop false registers every pack with no handler, so a click only taps it and Store_RS
		// reads the touch.
		Reg("store", () => { Cam("Main Camera", null, 0, 0); Store(null, 0, false); });
		Reg("TestMenu", () => Add<Menu1>("Menu1").username_style = new GUIStyle());
	}

	static void Reg(string name, Action build)
	{
		// Clearing first drops the previous scene's buttons so Click only finds this scene's;
		// clearing after the build would wipe the new ones.
		Engine.RegisterScene(name, () => { Buttons.Clear(); build(); });
	}

	// ---- helpers ----
	static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		// The parent is set before the local position, so x, y and z are relative to the parent;
		// with no parent they are world coordinates, and for GUI items they are the viewport
		// point.
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}
	static T Add<T>(string name, Transform parent = null) where T : Component { return Obj(name, parent).AddComponent<T>(); }
	static GameObject Cam(string name, Transform parent, float y, float z, bool main = true)
	{
		GameObject go = Obj(name, parent, 0, y, z);
		go.AddComponent<Camera>();
		if (main) go.tag = "MainCamera";
		return go;
	}
	static Texture Pic(string n) { return new Texture { name = n }; }
	/// <summary>
	/// Names run from 1, e.g. Pics("Bonus", 6) gives Bonus1 to Bonus6; Sprites further down numbers
	/// from 0.
	/// </summary>
	static Texture[] Pics(string n, int c) { return Enumerable.Range(1, c).Select(i => Pic(n + i)).ToArray(); }
	static AudioClip Clip(string n) { return new AudioClip { name = n }; }
	static GUITexture Tex(string name, float x, float y, float w, float h, Transform parent = null)
	{
		GUITexture t = Obj(name, parent, x, y).AddComponent<GUITexture>();
		t.texture = Pic(name);
		// The inset is centred on the object's point: 200 × 70 gives (-100, -35, 200, 70), so the
		// item's centre sits on its viewport point, which is where Buttons taps it.
		t.pixelInset = new Rect(-w / 2, -h / 2, w, h);
		return t;
	}
	static GUITexture Btn(string name, float x, float y, Action a, Transform parent = null, float w = 200, float h = 70)
	{
		return Buttons.Add(name, Tex(name, x, y, w, h, parent), a);
	}
	static GUIText Txt(string name, float x, float y, Transform parent = null)
	{
		GUIText t = Obj(name, parent, x, y).AddComponent<GUIText>();
		// Starts empty so show skips it until a script writes a text.
		t.text = "";
		return t;
	}
	static ButtonAnims Page(string name, params Component[] items)
	{
		ButtonAnims p = Add<ButtonAnims>(name);
		// Each item's object gets its own MoveUIBase, so CallAllAnims and ReverseAll drive all the
		// items together; a Transform passed as an item, as the store page does, puts the
		// MoveUIBase on that object.
		p._items = items.Select(c => c.gameObject.AddComponent<MoveUIBase>()).ToArray();
		return p;
	}
	static void SoundMgr()
	{
		// The SoundManager goes on the same object as a fresh AudioSource.
		SoundManager s = Add<AudioSource>("SoundManager").gameObject.AddComponent<SoundManager>();
		s._levelFail = Clip("LevelFail"); s._levelWin = Clip("LevelWin"); s._shoot = Clip("Shoot");
		s._reload = Clip("Reload"); s._shellFall = Clip("ShellFall"); s._characterFall = Clip("CharacterFall");
	}
	static AudioSource Sound(string name, Transform parent)
	{
		AudioSource s = Add<AudioSource>(name, parent);
		s.clip = Clip(name);
		return s;
	}

	// ---- Boot: the persistent services, the saved progress, then LoadGame picks the first scene ----
	static void Boot()
	{
		// The four services are kept across scene loads; LoadGame is not marked, so it belongs to
		// Boot alone.
		foreach (Component c in new Component[] { Add<gameConfigs>("gameConfigs"), Add<GameConfigs2015>("GameConfigs2015"),
			Add<NativePopUp>("NativePopUp"), Add<UnlockSetter>("UnlockSetter") })
			Object.DontDestroyOnLoad(c.gameObject);
		Add<LoadGame>("LoadGame");
	}

	// ---- Store_RS and its buy buttons (tapped by Store_RS itself; the gun shop's packs by OnButtonClick) ----
	static readonly string[] Packs = { "NoAds", "MiniPack", "BoosterPack", "ProPack", "SuperPack", "MegaPack", "UltraPack",
		"SuperSurplusPack", "UnlockAllLevelsShop", "UnlockAllGunsShop", "UnlockAllLevelsAndGunsShop" };

	// page2: x offset of the three unlock buttons (0: a third row on the same page).
	static Store_RS Store(Transform parent, float page2, bool gunShop)
	{
		Store_RS rs = Add<Store_RS>("Store_RS");
		GUITexture[] b = new GUITexture[Packs.Length];
		for (int i = 0; i < b.Length; i++)
		{
			// A copy per pass: the for loop's i is one shared variable, so lambdas capturing it
			// would all see 11 when clicked.
			int id = i;
			// Packs 0 to 7 form two rows of four: x = .16 + .225 × column gives .16, .385, .61 and
			// .835, at y .62 then .38. Packs 8 to 10 sit at .2, .5 and .8 plus page2; with page2
			// .95 in the menu store they land at 1.15, 1.45 and 1.75, beyond the right edge, at y
			// .5.
			float x = i < 8 ? .16f + .225f * (i % 4) : .2f + .3f * (i - 8) + page2;
			float y = i < 4 ? .62f : i < 8 ? .38f : page2 > 0 ? .5f : .15f;
			// In the gun shop NoAds and the three unlock packs are plain images that Click cannot
			// reach; the other packs are registered with a handler that calls OnButtonClick with
			// their index.
			if (gunShop && (i == 0 || i > 7)) b[i] = Tex(Packs[i], x, y, 250, 90, parent);
			else b[i] = Btn(Packs[i], x, y, gunShop ? () => rs.OnButtonClick(id) : (Action)null, parent, 250, 90);
		}
		// Fields are filled by index, so their order must follow Packs.
		rs.Btn_Buy_NoAds = b[0]; rs.Btn_Buy_MiniPack = b[1]; rs.Btn_Buy_BoosterPack = b[2]; rs.Btn_Buy_ProPack = b[3];
		rs.Btn_Buy_SuperPack = b[4]; rs.Btn_Buy_MegaPack = b[5]; rs.Btn_Buy_UltraPack = b[6]; rs.Btn_Buy_SuperSurplusPack = b[7];
		rs.Btn_Buy_UnlockAllLevels_Shop = b[8]; rs.Btn_Buy_UnlockAllGuns_Shop = b[9]; rs.Btn_Buy_UnlockAllLevelsAndGuns_Shop = b[10];
		return rs;
	}

	// ---- Menu ----
	static void Menu()
	{
		// Assigned later in this builder; the handlers above and below read them only when
		// clicked.
		MenuManager mm = null;
		ButtonAnims daily = null;
		DailyBonusUIHandler dh = null;
		SoundTextureChanger stc = null;
		// daily is still null here and is assigned when the bonus page is built; this button is
		// also one of the home page's items.
		GUITexture bonusBtn = Btn("DailyBonus", .1f, .85f, () => daily.CallAllAnims(), null, 140);
		ButtonAnims home = Page("HomePage", Btn("Play", .5f, .55f, () => mm.OnPlayClick()), Btn("Settings", .5f, .4f, () => mm.OnSettingsClick()),
			Btn("Store", .5f, .25f, () => mm.OnStoreClick()), bonusBtn);

		GUITexture sound = Btn("Sound", .5f, .5f, () => stc.ToggleSound(), null, 120, 120);
		// The sound button carries its own SoundTextureChanger, whose target is the same
		// GUITexture.
		stc = sound.gameObject.AddComponent<SoundTextureChanger>();
		stc._soundON = Pic("SoundOn"); stc._soundOFF = Pic("SoundOff"); stc._target = sound;
		ButtonAnims settings = Page("SettingsPage", sound, Btn("SettingsBack", .1f, .9f, () => mm.OnSettingsHome(), null, 120));

		GUIText lv1 = Txt("Theme1Level", .3f, .5f), lv2 = Txt("Theme2Level", .7f, .5f);
		ButtonAnims theme = Page("ThemePage", lv1, lv2,
			Btn("Prev1", .2f, .5f, () => mm.PreButtonClick(), null, 80), Btn("Next1", .4f, .5f, () => mm.NextButtonClick(), null, 80),
			Btn("Prev2", .6f, .5f, () => mm.PreButtonClick1(), null, 80), Btn("Next2", .8f, .5f, () => mm.NextButtonClick1(), null, 80),
			Btn("Mission1", .3f, .3f, () => mm.OnStartMission(1)), Btn("Mission2", .7f, .3f, () => mm.OnStartMission(2)),
			Btn("ThemeHome", .1f, .9f, () => mm.OnThemeHomeClick(), null, 120));

		GameObject storeItems = Obj("StoreItems");
		Store_RS rs = Store(storeItems.transform, .95f, false);
		GUITexture next = Btn("StoreNext", .95f, .5f, () => mm.OnStoreNext(), null, 80);
		GUITexture pre = Btn("StorePrev", .05f, .5f, () => mm.OnStorePre(), null, 80);
		// The StoreItems transform stands as one page item for all the pack buttons parented to
		// it.
		ButtonAnims store = Page("StorePage", storeItems.transform, next, pre, Btn("StoreBack", .1f, .9f, () => mm.ONStoreHomeClick(), null, 120));

		List<Component> slots = new List<Component>();
		GUITexture[] today = new GUITexture[6], ticks = new GUITexture[6];
		for (int i = 0; i < 6; i++)
		{
			// Each day has a large Today image and a small Tick at the same point: x = .15 + .14 ×
			// i runs from .15 to .85 over the six days.
			slots.Add(today[i] = Tex("Today" + (i + 1), .15f + .14f * i, .55f, 120, 120));
			slots.Add(ticks[i] = Tex("Tick" + (i + 1), .15f + .14f * i, .55f, 60, 60));
		}
		GUITexture down = Tex("BonusAmount", .5f, .35f, 300, 80), claim = Btn("Claim", .5f, .1f, () => dh.claimDailyBonus());
		// CloseBonus reverses the whole bonus page, the counterpart of the DailyBonus button.
		slots.AddRange(new Component[] { down, claim, Btn("CloseBonus", .75f, .9f, () => daily.ReverseAll(), null, 80) });
		daily = Page("DailyBonusPage", slots.ToArray());
		// DailyBonusScript and its UI handler share one object.
		dh = Add<DailyBonusScript>("DailyBonus").gameObject.AddComponent<DailyBonusUIHandler>();
		dh._tickMarkImg = ticks; dh._todayImg = today; dh._displayDown = Pics("Bonus", 6); dh.targetDownImage = down; dh.claimBtn = claim;

		// The unlock badge and side popup have no handler; they are registered so Click can tap
		// them, and Store_RS gets them through the fields set below.
		GUITexture badge = Btn("UnlockLevels", .9f, .85f, null, null, 120, 120);
		GUITexture side = Btn("UnlockLevelsPopup", .85f, .15f, null, null, 300, 140);
		rs.Btn_Buy_UnlockAllLevels = badge; rs.Btn_Buy_UnlockAllSidePopUpLevels = side;

		// The menu camera starts at (0, 1, -10), the same point as StartPos; the play, settings
		// and store points lie 8 units from it along x or z.
		GameObject cam = Cam("Main Camera", null, 1, -10);
		cam.AddComponent<Animator>();
		mm = cam.AddComponent<MenuManager>();
		mm.homePage = home; mm.settingsPage = settings; mm.storePage = store; mm.themePage = theme; mm.dailyBonus = daily;
		mm._startPos = Obj("StartPos", null, 0, 1, -10); mm._playClickPos = Obj("PlayPos", null, 8, 1, -10);
		mm._settingsPos = Obj("SettingsPos", null, -8, 1, -10); mm._storePos = Obj("StorePos", null, 0, 1, 8);
		mm._levlNumber = lv1; mm._levlNumber1 = lv2; mm._next = next; mm._pre = pre; mm._storeParent = storeItems;
		mm._settingsParticle = Add<ParticleSystem>("SettingsParticle"); mm._storeParticle = Add<ParticleSystem>("StoreParticle");
		mm._playParticel = Add<ParticleSystem>("PlayParticle");
		mm.unlockAllLevels = badge; mm.cliamButton = claim; mm.dailyBonusBtn = bonusBtn;
		mm._sideUnlockLevelsPopup = side.gameObject.AddComponent<MoveUIBase>();
		mm.ratePopUpGameObject = Obj("RatePopUp"); mm.exitPopupGameObject = Obj("ExitPopUp");

		SoundMgr();
		// An object tagged AudioSource with no component at all.
		Obj("StrayAudio").tag = "AudioSource";
		Add<MenuAd>("MenuAd");
		ColorValue cv = Add<ColorValue>("ColorValue");
		cv._red = new ColorValues { _color = colorName.red }; cv._green = new ColorValues { _color = colorName.green };
		cv._blue = new ColorValues { _color = colorName.blue }; cv.blinkBlue = true;
		Add<MenuLightParticle>("MenuLight")._particle = Obj("LightParticle");
		type1Script t1 = Add<SpriteRenderer>("MoreGames1").gameObject.AddComponent<type1Script>();
		t1.arrowImg = Obj("Arrow", null, 1.08f, .2f); t1.type1SpirteList = Sprites("MoreGames1_", 4);
		Add<type2script>("MoreGames2");
		type3Script t3 = Add<type3Script>("MoreGames3");
		t3.type3Spark1 = Obj("Spark1"); t3.type3Spark2 = Obj("Spark2"); t3.MGIcon = Obj("MGIcon");
		Add<SpriteRenderer>("MoreGames4").gameObject.AddComponent<type4Script>().type4SpirteList = Sprites("MoreGames4_", 5);
	}
	/// <summary>
	/// Numbered from 0: MoreGames1_0 to MoreGames1_3.
	/// </summary>
	static Sprite[] Sprites(string n, int c) { return Enumerable.Range(0, c).Select(i => new Sprite { name = n + i }).ToArray(); }

	// ---- GunSelection ----
	static void GunSel()
	{
		GunSelection gs = null;
		GameObject ui = Obj("GunSelectionUI");
		Transform u = ui.transform;
		GUITexture[] names = new GUITexture[5];
		for (int i = 0; i < 5; i++)
		{
			// Per-pass copy for the lambda; the five gun buttons sit at x .1 to .9 along the
			// bottom.
			int g = i;
			names[i] = Btn("Gun" + (i + 1), .1f + .2f * i, .1f, () => gs.SelectGun(g), u, 180);
		}
		GUITexture play = Btn("Play", .85f, .3f, () => gs.PlayGame(), u);
		// Buy reaches the script by SendMessage with the BUYGUN name rather than by a direct call.
		GUITexture buy = Btn("Buy", .85f, .45f, () => gs.gameObject.SendMessage("BUYGUN"), u);
		GUITexture props = Tex("GunProperties", .3f, .6f, 400, 200, u);
		GUIText score = Txt("Score", .85f, .92f, u);
		Btn("Shop", .6f, .92f, () => gs.EnableShopUI(), u, 120);
		GameObject unlockUI = Obj("UnlockGunsUI");
		// The same badge and side popup go to both GunSelection and UnlockALLLevelsAndGuns below.
		GUITexture badge = Btn("UnlockGuns", .1f, .9f, null, unlockUI.transform, 120, 120);
		GUITexture side = Btn("UnlockGunsPopup", .85f, .65f, null, null, 300, 150);
		// The shop's parent sits 1500 units to the left, so its children, laid out at viewport
		// points, end up off the screen and hidden from Click until the parent moves.
		GameObject shop = Obj("ShopUI", null, -1500);
		// page2 5 puts the unlock row at local x 5.2, 5.5 and 5.8, far to the right of the shop's
		// own packs.
		Store_RS rs = Store(shop.transform, 5, true);
		// 100 is passed as the close code, outside the 0 to 10 indices of the packs.
		Btn("CloseShop", .92f, .9f, () => rs.OnButtonClick(100), shop.transform, 80);
		GameObject holder = Obj("GunHolder", null, 0, 0, 5);
		holder.AddComponent<GunRotate>().speed = 30;
		GameObject[] guns = Enumerable.Range(1, 5).Select(i => Obj("GunModel" + i, holder.transform)).ToArray();
		// All gun models start inactive.
		foreach (GameObject g in guns) g.SetActive(false);
		Cam("Main Camera", null, 0, 0);
		SoundMgr();

		GameObject go = Obj("GunSelection");
		gs = go.AddComponent<GunSelection>();
		gs._gunNames = names; gs._gunProperties = Pics("GunProperties", 5); gs._gunCost = Pics("GunCost", 5);
		gs._gunPropertieTarget = props; gs._gunBuyTargetTexture = buy; gs._guns = guns;
		// Prices by gun index; the first gun costs 0.
		gs._guncosts = new[] { 0, 20000, 40000, 60000, 80000 };
		gs._scoreText = score; gs._playButton = play.gameObject.AddComponent<MoveUIBase>();
		gs.unlockAllGuns = badge; gs.sideUnlockAllGunsPopup = side.gameObject.AddComponent<MoveUIBase>();
		gs._ShopUI = shop; gs._GunSelection = ui; gs._GunSelectionUnlockBtn = unlockUI;
		UnlockALLLevelsAndGuns ul = go.AddComponent<UnlockALLLevelsAndGuns>();
		ul.Btn_Buy_UnlockAll = badge; ul.Btn_Buy_UnlockAllSidePopUp = side; ul._guns = gs;
	}

	// ---- LoadingScene ----
	static void Loading()
	{
		Cam("Main Camera", null, 0, 0);
		LoadingGame lg = Add<LoadingGame>("LoadingGame");
		lg._loadingText = Txt("LoadingText", .5f, .1f);
		Btn("Support", .9f, .1f, () => lg.OnSupportClick(), null, 160);
		loadRotater lr = Add<loadRotater>("Spinner");
		lr.bg = Tex("LoadingBG", .5f, .5f, 1280, 800).gameObject;
		lr.loadingTxt = Add<TextMesh>("SpinnerLabel");
	}

	// ---- a mission scene: the theme's 15 levels, the player's scope and the mission UI ----
	static void Mission(int theme)
	{
		GameManager gm = null;
		// Retry reloads whichever mission scene is loaded, by its name.
		Action retry = () => Application.LoadLevel(Application.loadedLevelName);
		GUITexture slider = Tex("SliderTrack", .06f, .5f, 40, 640);
		GUITexture knob = Buttons.Add("Slider", Tex("Slider", .06f, 0, 100, 80), null); // GameManager sets its height
		GUITexture shoot = Btn("Shoot", .9f, .2f, () => gm.BulletShoot(), null, 160, 160);
		GUITexture pause = Btn("Pause", .95f, .92f, () => gm.LevelPause(), null, 80, 80);
		GUITexture targetBG = Tex("TargetBG", .5f, .92f, 220, 70);
		GUITexture scope = Tex("Scope", .5f, .5f, 1280, 800);
		// Hidden until zoom mode: CameraRotationController.ZoomClicked switches it with the mode.
		scope.enabled = false;
		GUITexture zoom = Tex("Zoom", .9f, .45f, 100, 100), accel = Tex("Accel", .9f, .6f, 100, 100);
		zoom.enabled = accel.enabled = false; // the slider zooms; these are not used

		GameObject details = Obj("LevelDetails");
		Transform d = details.transform;
		Tex("DetailsBG", .5f, .5f, 900, 640, d);
		GUIText dTitle = Txt("Details", .5f, .85f, d), dLevel = Txt("LevelNumber", .5f, .75f, d);
		GUIText dText = Txt("Description", .5f, .6f, d), dText1 = Txt("Description1", .5f, .4f, d);
		Btn("Play", .5f, .2f, () => gm.OFFLevelDetails(), d);

		GUIText reward = Txt("MissionReward", .6f, .6f), heads = Txt("HeadShots", .6f, .5f), total = Txt("TotalScore", .6f, .4f);
		// This scene registers two Next Mission and two Retry buttons; Click takes the first
		// visible one in registration order, and those inside the inactive popups stay hidden
		// while the popups are off.
		GUITexture nextMission = Btn("Next Mission", .5f, .2f, () => gm.NextMission());
		ButtonAnims complete = Page("LevelComplete", Tex("CompleteBG", .5f, .5f, 900, 640), reward, heads, total, nextMission);

		GameObject fail = Obj("LevelFail");
		Tex("FailBG", .5f, .5f, 900, 640, fail.transform);
		Txt("FailReason", .5f, .6f, fail.transform).gameObject.AddComponent<SetTheText>();
		Btn("Retry", .35f, .3f, retry, fail.transform);
		Btn("Home", .65f, .3f, () => Application.LoadLevel("Menu"), fail.transform);
		GameObject pausePage = Obj("LevelPause");
		Btn("Resume", .5f, .5f, () => gm.LevelPause(), pausePage.transform);
		GameObject introWin = Obj("IntroComplete");
		GUIText iHeads = Txt("IntroHeadShots", .6f, .55f, introWin.transform), iTotal = Txt("IntroTotal", .6f, .45f, introWin.transform);
		Btn("Next Mission", .5f, .2f, () => gm.NextMission(), introWin.transform);
		GameObject introFail = Obj("IntroFail");
		Txt("IntroFailReason", .5f, .6f, introFail.transform).gameObject.AddComponent<SetTheText>();
		Btn("Retry", .5f, .3f, retry, introFail.transform);
		// All four popups start inactive, so their buttons are hidden from Click and show.
		foreach (GameObject g in new[] { fail, pausePage, introWin, introFail }) g.SetActive(false);

		GameObject player = Obj("Player");
		player.tag = "Player";
		// The aiming camera is a child of the player at height 2, the height of the targets'
		// heads, and with main left true it is tagged MainCamera.
		GameObject cam = Cam("TargetCamera", player.transform, 2, 0);
		CameraRotationController crc = cam.AddComponent<CameraRotationController>();
		cam.AddComponent<PinchZoom>();
		GameObject gun = Obj("Gun", cam.transform, .3f, -.3f, .5f);
		GameObject fire = Obj("FireEffect", cam.transform, 0, 0, 2);
		fire.SetActive(false);
		crc._targetCamera = cam.GetComponent<Camera>(); crc._gunAnim = gun.AddComponent<Animator>();
		crc._pointerTexture = scope; crc.fireEffect = fire; crc._targetFieldOfView = 60;

		GameObject[] levels = new GameObject[15], spots = new GameObject[15];
		for (int i = 0; i < 15; i++)
		{
			// Spots lie 1000 units apart on x, so the 15 levels, each built around its spot, never
			// overlap; the spots start inactive, but their positions are still read.
			spots[i] = Obj("PlayerPos" + (i + 1), null, i * 1000);
			spots[i].SetActive(false);
			levels[i] = Level(theme, i + 1, spots[i].transform.position);
		}
		GameObject lights = Obj("Lights");
		SoundMgr();
		Add<InGameAd>("InGameAd");

		GameObject go = Obj("GameManager");
		gm = go.AddComponent<GameManager>();
		LevelManager lm = go.AddComponent<LevelManager>();
		lm._levels = levels; lm._playerPos = spots; lm._LightsParent = lights;
		// One SpotLights object is shared by GameManager and LevelManager.
		gm._spotLights = lm._spotLights = Obj("SpotLights", lights.transform);
		gm._normalLights = Obj("NormalLights", lights.transform);
		gm._levelManager = lm; gm._enemys = new List<EnemyScript>(); gm._player = player; gm._cameraController = crc;
		gm._gun = gun; gm._gunEndPos = Obj("GunEnd", gun.transform, 0, 0, 1); gm._gunEndPos2 = Obj("GunEnd2", gun.transform, 0, -.1f, 1);
		gm._shoot = Sound("ShootSound", gun.transform); gm._shellFall = Sound("ShellFallSound", gun.transform);
		// Each bullet object is built in the scene and then handed to Engine.MakePrefab.
		gm._bulletPrefabs = Enumerable.Range(1, 5).Select(i => { GameObject b = Add<Bullet>("Bullet" + i).gameObject; Engine.MakePrefab(b); return b; }).ToArray();
		// Bullet cameras are passed main false, so only the aiming camera carries the MainCamera
		// tag.
		gm._camerasForBulltes = Enumerable.Range(1, 2).Select(i => Cam("BulletCamera" + i, null, 2, 0, false).AddComponent<BulletCamera>()).ToArray();
		// Gun i gets 5 + i bullets, 3.2 - .2 × i seconds to reload and a maximum scope of 4 + 2 ×
		// i: gun 0 has 5, 3.2 s and 4, gun 4 has 9, 2.4 s and 12.
		gm._GunsPropertie = Enumerable.Range(0, 5).Select(i => new Gunproperties { _bulletsCount = 5 + i, _totalBullets = 50,
			_reloadTIme = 3.2f - .2f * i, _maxScopeVal = 4 + 2 * i, _statbility = 1, _range = 500 }).ToArray();
		gm.sliderMaxValue = 8;
		gm._zoomButton = zoom; gm._accelButton = accel; gm._sliderBar = knob; gm._slider = slider; gm._shootButton = shoot;
		gm._pause = pause; gm._nextMission = nextMission; gm._targetBG = targetBG;
		gm._levelDetailsUI = details; gm._levelFail = fail; gm._levelPause = pausePage; gm._levelComplete = complete;
		gm._details = dTitle; gm._description = dText; gm._description1 = dText1; gm._levelNumber = dLevel;
		gm._totalScore = total; gm._headShots = heads; gm._missionReward = reward;
		gm._scopeValText = Txt("ScopeValue", .06f, .92f); gm._targetVal = Txt("TargetCount", .5f, .92f); gm._reload = Txt("Reload", .5f, .35f);
		gm._scope1 = Pic("Scope1"); gm._scope2 = Pic("Scope2");
		gm.introHeadShot = iHeads; gm.introTotal = iTotal; gm.introLevlComplete = introWin; gm.introLevelFail = introFail;
		gm.RatePopUp = Obj("RatePopUp"); gm.exitPopUp = Obj("ExitPopUp");
	}

	// One level at o: the player's spot looks +z; the first target's head is 50 ahead at the scope's
	// height, more targets stand to the left, a guard 30 to the right, a fail area far left.
	static GameObject Level(int theme, int n, Vector3 o)
	{
		// Levels 1 to 5 have one target, 6 to 10 two and 11 to 15 three.
		int count = n <= 5 ? 1 : n <= 10 ? 2 : 3;
		// The girl appears in levels 2, 5, 8, 11 and 14; the lorry only in level 10 of theme 1.
		bool girl = n % 3 == 2, lorry = theme == 1 && n == 10;
		GameObject lv = Obj("Level" + n, null, o.x, o.y, o.z);
		Transform t = lv.transform;
		LevelTextandtarget lt = lv.AddComponent<LevelTextandtarget>();
		// Parts are joined by dashes, e.g. theme 2 level 7 gives Mission 7-Eliminate 2 targets in
		// the hills-Do not alert the guard.
		lt._levelDescriptionText = "Mission " + n + "-Eliminate " + count + (count > 1 ? " targets" : " target") + (theme == 1 ? " in the city" : " in the hills")
			+ "-Do not alert the guard" + (girl ? "-Stop the girl before she reaches the van" : "") + (lorry ? "-A lorry is coming" : "");
		lt._levelTargetCount = count;
		// The ground is 1 high at y -.5, so its top lies at 0 where the enemies stand, and it is
		// centred on the targets 50 ahead.
		Box(Obj("Ground", t, 0, -.5f, 50), 300, 1, 300);
		Enemy("Target", t, 0, 50);
		// Each extra target stands 20 further left and 5 further out: (-20, 55), then (-40, 60).
		for (int k = 1; k < count; k++) Enemy("Target", t, -20 * k, 50 + 5 * k);
		Enemy("Guard", t, 30, 50);
		// The trigger spans 0.05 to 2.05 in height and 10 by 10 around (-60, 20).
		Box(Obj("FailArea", t, -60, 1.05f, 20), 10, 2, 10).isTrigger = true;
		t.Find("FailArea").gameObject.AddComponent<LevelFailTrigger>();
		if (girl)
		{
			GameObject g = Obj("Girl", t, -60, .9f, -25);
			g.tag = "Girl";
			Box(g, .6f, 1.8f, .6f);
			// The girl walks in world space from z -25 to z 20 relative to the level in 90 s, 0.5
			// units a second, ending inside the fail area.
			iTween.MoveTo(g, iTween.Hash("position", o + new Vector3(-60, .9f, 20), "time", 90f, "easetype", iTween.EaseType.linear));
		}
		if (lorry)
		{
			GameObject l = Obj("Lorry", t, -50, 1.55f, 55);
			// Turned 90 degrees about y, so its 6-unit length runs along x.
			l.transform.rotation = Quaternion.Euler(0, 90, 0);
			Box(l, 3, 3, 6).isTrigger = true;
			l.AddComponent<LowrryTrigger>()._lowrry = l;
		}
		lv.SetActive(false);
		return lv;
	}

	static BoxCollider Box(GameObject go, float w, float h, float d)
	{
		// The object is scaled so the collider's default unit box takes the size w × h × d.
		go.transform.localScale = new Vector3(w, h, d);
		return go.AddComponent<BoxCollider>();
	}

	// An enemy root with its hit boxes: "head" (at 1.75..2.25) above "body" (0.3..1.7, with the Rigidbody).
	static void Enemy(string name, Transform parent, float x, float z)
	{
		GameObject e = Obj(name, parent, x, 0, z);
		e.AddComponent<EnemyScript>();
		e.AddComponent<Animator>();
		foreach (GameObject p in new[] { Obj("head", e.transform, 0, 2), Obj("body", e.transform, 0, 1) })
		{
			// Both parts are tagged Enemy and carry EnemyChild, so a hit on either reaches the
			// root's EnemyScript.
			p.tag = "Enemy";
			Box(p, p.name == "head" ? .5f : .8f, p.name == "head" ? .5f : 1.4f, .5f);
			p.AddComponent<EnemyChild>();
			// Only the body has a Rigidbody, which is where EnemyScript.Die adds HeadShot.
			if (p.name == "body") p.AddComponent<Rigidbody>();
		}
		RandomizeCharacter rc = e.AddComponent<RandomizeCharacter>();
		// Skin1 to Skin3 and Coat1 to Coat2.
		rc._textures = Pics("Skin", 3); rc._coatTextures = Pics("Coat", 2);
		rc._mat = Add<SkinnedMeshRenderer>("Mesh", e.transform); rc._coat = Add<MeshRenderer>("Coat", e.transform);
		rc.coatObj = rc._coat.gameObject; rc.cap1Obj = Obj("Cap1", e.transform); rc.cap2Obj = Obj("Cap2", e.transform);
	}
}
