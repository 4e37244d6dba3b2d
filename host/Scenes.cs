// The scenes a Unity project would hold, built in code: objects named after the inspector fields they fill.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each builder creates one scene's objects in code and wires their fields by hand, the way an
/// inspector would.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// Some builders have other names than their scenes: NextCar is built by NextCarScene,
		// AdTestScript by AdTest, TestBaseScript by TestBase and ThrowMeAnException by Thrower.
		SceneManager.Register("Preloader", Preloader);
		SceneManager.Register("GameScene", GameScene);
		SceneManager.Register("MafiaCity", MafiaCity);
		SceneManager.Register("NextCar", NextCarScene);
		SceneManager.Register("AdTestScript", AdTest);
		SceneManager.Register("TestBaseScript", TestBase);
		SceneManager.Register("ThrowMeAnException", Thrower);
	}

	// Helpers: an object, a component with Unity's serialized defaults (empty arrays, lists and strings), widgets.
	static GameObject GO(string name, GameObject parent = null, bool active = true, float z = 0)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		// The local position is set after parenting, so z alone places checkpoints, pickups and
		// spawn points along the parent's z axis.
		go.transform.localPosition = new Vector3(0, 0, z);
		// The object is deactivated last, after it is already parented and placed.
		if (!active) go.SetActive(false);
		return go;
	}

	public static T Add<T>(GameObject go) where T : Component { return (T)Add(go, typeof(T)); }

	public static Component Add(GameObject go, Type type)
	{
		var c = go.AddComponent(type);
		foreach (var f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			// Fields declared by a namespaced type, such as Button or Text, are skipped, and so
			// are fields an initializer already set, so UIDynamicTable keeps its own elementsList.
			if (f.DeclaringType.Namespace != null || f.GetValue(c) != null) continue;
			var t = f.FieldType;
			// Example: a GameObject[] field becomes a zero-length array, so loops over it run zero
			// times; object references stay null.
			if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
			else if (t == typeof(string)) f.SetValue(c, "");
			else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
		}
		return c;
	}

	static GameObject Btn(string name, GameObject parent, UnityAction click = null, bool active = true)
	{
		var b = Add<Button>(GO(name, parent, active));
		// Without a handler the button still gets its Button component, for scripts such as
		// BaseUIButtonScript that add their own listener.
		if (click != null) b.onClick.AddListener(click);
		return b.gameObject;
	}

	static Text Txt(string name, GameObject parent, string text = "")
	{
		var t = Add<Text>(GO(name, parent));
		t.text = text;
		return t;
	}

	static Toggle Tgl(string name, GameObject parent, bool on = false)
	{
		var t = Add<Toggle>(GO(name, parent));
		t.isOn = on;
		return t;
	}

	static GameObject Sld(string name, GameObject parent, float max, float value)
	{
		var s = Add<Slider>(GO(name, parent));
		s.maxValue = max;
		// maxValue is set before value so that a value above the default maximum of 1 is not
		// clamped when it is assigned.
		s.value = value;
		return s.gameObject;
	}

	// A panel reached with goToPanel: inactive, with a Back button.
	static GameObject Panel(string name, GameObject parent, UserInterface ui)
	{
		var p = GO(name, parent, false);
		Btn("Back", p, () => ui.backToPanel());
		return p;
	}

	static GameObject[] Children(GameObject parent, string prefix, int n, bool active = true)
	{
		var a = new GameObject[n];
		// Names count from 1: prefix Car with n 3 gives Car1, Car2 and Car3.
		for (int i = 0; i < n; i++) a[i] = GO(prefix + (i + 1), parent, active);
		return a;
	}

	// Preloader: the logo tween, then GameScene.
	static void Preloader()
	{
		var p = GO("Preloader");
		// The logo is created inactive and handed to Preloader1's logo field.
		Add<Preloader1>(p).logo = GO("Logo", p, false);
	}

	static void MafiaCity()
	{
		GO("MafiaCity");
		Debug.Log("MafiaCity: placeholder scene (the city is not part of these scripts)");
	}

	static void NextCarScene()
	{
		var n = GO("NextCar");
		// The three active children Car1 to Car3 fill NextCar.cars.
		Add<NextCar>(n).cars = Children(n, "Car", 3);
	}

	static void TestBase()
	{
		// The EventSystem dispatches pointer events to the scene's buttons.
		Add<EventSystem>(GO("EventSystem"));
		// This scene has a lone UnityAdsManager and no GlobalAdManager.
		Add<UnityAdsManager>(GO("UnityAdsManager"));
		var t = GO("TestBase");
		var s = Add<TestBaseScript>(t);
		s.text = Txt("Text", t);
		Btn("ShowVideo", t, s.showVideo);
	}

	static void Thrower()
	{
		Add<EventSystem>(GO("EventSystem"));
		var t = Add<ThrowMeAnException>(GO("ThrowMeAnException"));
		// The crash button is a root object, wired straight to CrashForMe.
		Btn("CrashButton", null, t.CrashForMe);
	}

	// GlobalAdManager and its six provider roots.
	static void AdManagers()
	{
		var g = Add<GlobalAdManager>(GO("GlobalAdManager"));
		// Order matters: GlobalAdManager asks providers in array order and uses the first that has
		// the ad ready, so AdColony is tried first and Unity Ads last.
		g.adProviderObjects = new[] {
			Add<AdColonyCustomManager>(GO("AdColonyCustomManager")).gameObject,
			Add<VungleCustomManager>(GO("VungleCustomManager")).gameObject,
			Add<ChartboostCustomManager>(GO("ChartboostCustomManager")).gameObject,
			Add<AdMobCustomManager>(GO("AdMobCustomManager")).gameObject,
			Add<AddAppterManager>(GO("AddAppterManager")).gameObject,
			Add<UnityAdsManager>(GO("UnityAdsManager")).gameObject };
	}

	// AdTestScript: one table row per ad provider.
	static void AdTest()
	{
		Add<EventSystem>(GO("EventSystem"));
		AdManagers();
		var e = GO("Element");
		var el = Add<AdTestElement>(e);
		el.title = Txt("Title", e);
		el.interstitialText = Txt("InterstitialText", e);
		el.videoText = Txt("VideoText", e);
		el.interstitialButton = Btn("ShowInterstitial", e);
		el.videoButton = Btn("ShowVideo", e);
		// BaseUIButtonScript hooks onClick in its Awake, so each row's buttons call whatever
		// onClickAction is set on them later.
		Add<BaseUIButtonScript>(el.interstitialButton);
		Add<BaseUIButtonScript>(el.videoButton);
		// This row is the table's element: UIDynamicTable clones it for each row, then parents and
		// activates each clone under Table.
		Engine.MakePrefab(e);
		var a = GO("AdTest");
		var table = Add<UIDynamicTable>(GO("Table", a));
		table.element = e;
		Add<AdTestScript>(a).table = table;
	}

	// A car prefab: kind 0 player, 1 criminal, 2 cop.
	static GameObject Car(string name, int kind)
	{
		var c = GO(name);
		if (kind == 2) Add<RigidbodyPauseCop>(c).copPause = true;
		else Add<Rigidbody>(c);
		Add<Collider>(c);
		Add<IRDSCarControllInput>(c);
		Add<IRDSDrivetrain>(c);
		Add<IRDSCarControllerAI>(c);
		Add<IRDSNavigateTWaypoints>(c);
		Add<Renderer>(GO("Body", c));
		GO("Arrow", c);
		if (kind == 0)
		{
			// Only the player car gets the health check, the power-up slot with its hidden shield
			// and spawn points, and two inactive backfire flames.
			Add<PlayerCarHealth>(c);
			var p = Add<PlayerCollectiblesSystem>(c);
			p.shieldSpawn = GO("Shield", c, false);
			// BulletSpawn sits 3 ahead on z and TrapSpawn 3 behind, so bullets leave the front and
			// traps drop at the back.
			p.bulletSpawnTransform = GO("BulletSpawn", c, true, 3).transform;
			p.trapSpawnTransform = GO("TrapSpawn", c, true, -3).transform;
			var b = GO("Backfires", c);
			Add<Backfires_new>(b).backfires = Children(b, "Backfire", 2, false);
		}
		else if (kind == 1)
		{
			// Bullet reads AICollectibleSystem from any car that has CarHealth, so the two
			// components are added together.
			Add<CarHealth>(c);
			Add<AICollectibleSystem>(c);
		}
		return Engine.MakePrefab(c);
	}

	static GameObject Prefab(string name, string tag)
	{
		var p = GO(name);
		// The tag is set before the prefab is made: the explosion gets FxTemporaire, and the tire,
		// bullet and trap get DestroyGO.
		p.tag = tag;
		return Engine.MakePrefab(p);
	}

	static void GameScene()
	{
		Add<EventSystem>(GO("EventSystem"));
		AdManagers();
		Add<MobileManager>(GO("MobileManager"));
		Add<IRDSLevelLoadVariables>(GO("IRDSLevelLoadVariables"));

		// The 3D garage: camera pivot and six cars of four upgrade models each.
		var g3d = GO("Garage3D");
		var pivot = GO("CameraPivot", g3d);
		var rc = Add<RotateCamera>(pivot);
		rc.cam = GO("GarageCamera", pivot).transform;
		// The camera starts 3 above and 8 behind the pivot it orbits.
		rc.cam.localPosition = new Vector3(0, 3, -8);
		rc.camYLimit = new Vector2(1, 6);
		// One two-material array is shared by all six garage cars.
		var colors = new[] { new Material { name = "Red", color = Color.red }, new Material { name = "Blue", color = Color.blue } };
		var garageCars = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			var car = garageCars[i] = GO("GarageCar" + i, g3d);
			var ul = Add<UpgradeLevel>(car);
			ul.upgradeLevels = new GameObject[4];
			ul.carMesh = new Renderer[4];
			// Upgrade model u and its Renderer share index u in upgradeLevels and carMesh.
			for (int u = 0; u < 4; u++)
				ul.carMesh[u] = Add<Renderer>(ul.upgradeLevels[u] = GO("Upgrade" + u, car));
			ul.colorMaterial = colors;
			ul.extraColliders = GO("ExtraColliders", car, false);
		}

		// Prefabs and the twelve levels: 0-5 cop levels, 6-11 criminal levels with three checkpoints.
		var playerCars = new GameObject[24];
		// Index i becomes car i/4 at upgrade i%4: i 9 gives Car2Level1, so six cars of four levels
		// fill the 24 slots in car-major order.
		for (int i = 0; i < 24; i++) playerCars[i] = Car("Car" + (i / 4) + "Level" + (i % 4), 0);
		var copCar = Car("CopCar", 2);
		var criminalCar = Car("CriminalCar", 1);
		var lcGo = GO("LevelContainer");
		var lc = Add<LevelContainer>(lcGo);
		lc.levels = new LevelClass[12];
		var stats = new IRDSStatistics[12];
		for (int i = 0; i < 12; i++)
		{
			// Every level starts inactive.
			var lv = GO("Level" + i, lcGo, false);
			var l = lc.levels[i] = Add<LevelClass>(lv);
			if (i < 6)
			{
				l.criminalChaseBool = true;
				// i/2+1 gives 1, 1, 2, 2, 3, 3 AI cars for levels 0 to 5.
				l.numberAICars = i / 2 + 1;
				l.awardTime = new float[] { 120, 60 };
			}
			else
			{
				// (i-6)/2+1 gives 1, 1, 2, 2, 3, 3 cops for levels 6 to 11.
				l.numberOfCops = (i - 6) / 2 + 1;
				l.playerMaxHealth = 10;
				l.respawns = 2;
				l.awardTime = new float[] { 30, 10 };
				l.checkpoints = new GameObject[3];
				for (int k = 0; k < 3; k++)
				{
					// Checkpoints sit at z 100, 200 and 300 as children of the level, because
					// CheckpointTrigger finds its LevelClass with GetComponentInParent.
					var cp = l.checkpoints[k] = GO("Checkpoint" + (k + 1), lv, true, 100 * (k + 1));
					Add<Collider>(cp);
					Add<CheckpointTrigger>(cp);
				}
			}
			var race = GO("Race", lv);
			var pc = Add<IRDSPlaceCars>(race);
			stats[i] = Add<IRDSStatistics>(race);
			// All twelve levels share the same 24 player prefabs and the single cop and criminal
			// prefabs.
			pc.playerCars = playerCars;
			pc.copCar = copCar;
			pc.criminalCar = criminalCar;
			for (int k = 1; k <= 2; k++)
			{
				// Two pickups per level, at z 40 and 80, tagged Collectible so that
				// PlayerCollectiblesSystem and AICollectibleSystem react to them.
				var col = GO("Collectible" + k, lv, true, 40 * k);
				col.tag = "Collectible";
				Add<Collider>(col);
			}
		}

		// The canvas: shared panels, the title screen (garage, level select, settings) and the game HUD.
		var uiGo = GO("UserInterface");
		Add<Canvas>(uiGo);
		Add<CanvasScaler>(uiGo);
		Add<AudioListener>(uiGo);
		var ui = Add<UserInterface>(uiGo);
		ui.defaultScreen = ScreenName.Titlescreen;
		// The transition panel starts hidden; TransitionAnim's playTween activates it before its
		// delay.
		ui.transitionPanel = Add<TransitionAnim>(GO("TransitionPanel", uiGo, false));
		ui.storePanel = Panel("Store", uiGo, ui);
		ui.crossPromoPanel = Panel("CrossPromo", uiGo, ui);
		var tc = Panel("TransactionComplete", uiGo, ui);
		// CustomToggleElements switches between the Success and Failed texts through its value.
		var tce = Add<CustomToggleElements>(tc);
		tce.onObjects = new[] { Txt("Success", tc, "Transaction complete").gameObject };
		tce.offObjects = new[] { Txt("Failed", tc, "Transaction failed").gameObject };
		ui.transactionCompletePanel = tc;
		ui.rewardCompletePanel = Panel("RewardComplete", uiGo, ui);
		ui.crosspromotionMoreGames = Panel("MoreGames", uiGo, ui);
		ui.crosspromotionInterstitial = Panel("CrossPromoInterstitial", uiGo, ui);
		ui.exitPanel = Panel("ExitPanel", uiGo, ui);
		ui.crossPromoComplete = Panel("CrossPromoComplete", uiGo, ui);

		// Title screen: the garage menu and its panels.
		var title = GO("Titlescreen", uiGo);
		var g = Add<Garage>(title);
		g.garageObject = g3d;
		g.carsArray = garageCars;
		var menu = g.menuPanel = GO("GarageMenu", title);
		g.playButton = Btn("PlayButton", menu);
		g.buyButton = Btn("BuyButton", menu);
		// BuyLabel is a child of the buy button, as UpgradeLabel is of BuyUpgrade.
		g.buyLabel = Txt("BuyLabel", g.buyButton);
		g.leftButton = Btn("LeftButton", menu);
		g.rightButton = Btn("RightButton", menu);
		g.crossPromoButton = Btn("CrossPromoButton", menu).GetComponent<Button>();
		// Only the color button is wired here; the other garage buttons get no listener in this
		// builder.
		g.colorButton = Btn("ColorButton", menu, g.ChangeColor);
		var up = g.upgradePanel = GO("UpgradePanel", menu);
		g.buyUpgrade = Btn("BuyUpgrade", up);
		g.upgradeLabel = Txt("UpgradeLabel", g.buyUpgrade);
		g.plusUpgrade = Btn("PlusUpgrade", up);
		g.minusUpgrade = Btn("MinusUpgrade", up);
		var bars = new GameObject[3];
		string[] stat = { "Acceleration", "Handling", "Speed" };
		for (int i = 0; i < 3; i++)
		{
			bars[i] = GO(stat[i], up);
			// Three stat meters of five bars each, Bar1 to Bar5, fill FillMeUp.greenBars.
			Add<FillMeUp>(bars[i]).greenBars = Children(bars[i], "Bar", 5);
		}
		g.acceleration = bars[0];
		g.handling = bars[1];
		g.speed = bars[2];
		g.lockedCarPanel = GO("LockedCarPanel", menu, false);
		g.lockedCarUpgradePanel = GO("LockedCarUpgradePanel", menu, false);
		g.topBarCop = GO("TopBarCop", menu);
		g.topBarCriminal = GO("TopBarCriminal", menu);
		g.tipText = Txt("TipText", menu).gameObject;
		g.specialCar = GO("SpecialCar", menu, false);

		// One level-select object is referenced twice, as Garage.panel and as
		// UserInterface.levelSelect.
		var ls = g.panel = ui.levelSelect = Panel("LevelSelect", title, ui);
		var sel = Add<LevelSelect>(ls);
		// Six level buttons, matching DataManager's six levels per pack.
		sel.levelButtons = new Button[6];
		for (int i = 0; i < 6; i++)
		{
			var b = Btn("Level" + (i + 1), ls);
			sel.levelButtons[i] = b.GetComponent<Button>();
			var lb = Add<LevelButton>(b);
			lb.title = Txt("Number", b);
			lb.locked = GO("Locked", b, false);
		}
		sel.titleText = Txt("TitleText", ls).gameObject;
		sel.copPack = GO("CopPack", ls);
		sel.criminalPack = GO("CriminalPack", ls);

		var st = Panel("Settings", title, ui);
		var s = Add<Settings>(st);
		s.musicToggle = Tgl("MusicToggle", st);
		s.soundToggle = Tgl("SoundToggle", st);
		// Each pair is a ToggleGroup: radio buttons.
		var cg = Add<ToggleGroup>(GO("ControlGroup", st));
		var pg = Add<ToggleGroup>(GO("PositionGroup", st));
		// Buttons control and the right position start switched on.
		s.controlToggles = new[] { Tgl("ControlButtons", cg.gameObject, true), Tgl("ControlTilt", cg.gameObject) };
		s.positionToggles = new[] { Tgl("PositionLeft", pg.gameObject), Tgl("PositionRight", pg.gameObject, true) };
		for (int i = 0; i < 2; i++)
		{
			// k copies i so each listener keeps its own index; capturing i itself would give every
			// lambda the loop's final value, 2.
			int k = i;
			s.controlToggles[i].group = cg;
			s.positionToggles[i].group = pg;
			// The listeners ignore the new bool and pass only which toggle changed.
			s.controlToggles[i].onValueChanged.AddListener(v => s.updateControlToggles(k));
			s.positionToggles[i].onValueChanged.AddListener(v => s.updatePositionToggles(k));
		}
		// The slider runs from 0 to 1, starts at 0.5 and reports each change to updateSensitivity.
		Sld("SensitivitySlider", st, 1, 0.5f).GetComponent<Slider>().onValueChanged.AddListener(s.updateSensitivity);
		Btn("ResetProgress", st, s.resetProgress);
		// The settings and store buttons sit in the garage menu but open panels elsewhere through
		// goToPanel.
		Btn("SettingsButton", menu, () => ui.goToPanel(st));
		Btn("StoreButton", menu, () => ui.goToPanel(ui.storePanel));

		// Game screen: GameHud with the in-level HUD and its panels.
		var hudGo = GO("GameHud", uiGo, false);
		// The HUD root starts inactive.
		var h = Add<GameHud>(hudGo);
		// The order must match ScreenName: Game = 0 is the HUD and Titlescreen = 1 the title
		// screen that defaultScreen picks.
		ui.screenObjects = new[] { hudGo, title };
		// stats holds each level's IRDSStatistics in level order.
		h.statistics = stats;
		h.garageObject = g3d;
		h.particleSystem = Prefab("Explosion", "FxTemporaire");
		h.tire = Prefab("Tire", "DestroyGO");
		var bullet = Prefab("Bullet", "DestroyGO");
		Add<Bullet>(bullet);
		// bulletPrefab is the Rigidbody on the Bullet prefab, and the Bullet script on that prefab
		// handles hits.
		h.bulletPrefab = Add<Rigidbody>(bullet);
		h.trapPrefab = Prefab("Trap", "DestroyGO");

		var hud = h.hudPanel = ui.hudPanel = GO("Hud", hudGo);
		h.timer = Txt("Timer", hud).gameObject;
		var chase = h.CrimialChaseHud = GO("CrimialChaseHud", hud);
		// The maximum and value are copied from GameHud's carCriminalsHealth when the scene is
		// built, so a later change to that field does not resize the slider.
		h.healthSlider = Sld("HealthSlider", chase, h.carCriminalsHealth, h.carCriminalsHealth);
		h.enemiesLeft = Txt("EnemiesLeft", chase).gameObject;
		h.distanceLeft = Txt("DistanceLeft", chase).gameObject;
		var run = h.CriminalRunHud = GO("CriminalRunHud", hud);
		// A full 10-point bar, matching the playerMaxHealth of 10 that levels 6 to 11 get.
		h.playerHealth = Sld("PlayerHealth", run, 10, 10);
		h.respawnsLeftText = Txt("RespawnsLeft", run).gameObject;
		// The start-indications panel is itself a button calling startButtonTutorial, and its info
		// texts are its children.
		var si = h.startGameIndicationsHud = Btn("StartIndications", hud, h.startButtonTutorial);
		h.infoTitle = Txt("InfoTitle", si).gameObject;
		h.infoLevelBrief = Txt("InfoLevelBrief", si).gameObject;
		h.infoCriminalsCheckpoint = Txt("InfoCriminalsCheckpoint", si).gameObject;
		h.infoTimeGL = Txt("InfoTimeGL", si).gameObject;
		h.startCounterText = Txt("StartCounter", hud).gameObject;
		string[] items = { "EmptySlot", "Bullets", "Nos", "Shield", "Trap" };
		UnityAction[] use = { null, h.activateBullet, h.activateNos, h.activateShield, h.activateTrap };
		h.collectiblesHud = new GameObject[5];
		// Slot 0 is a plain object and slots 1 to 4 are the power-up buttons;
		// PlayerCollectiblesSystem draws its item from the same 1 to 4, since Random.Range(1, 5)
		// excludes 5.
		for (int i = 0; i < 5; i++) h.collectiblesHud[i] = i == 0 ? GO(items[i], hud) : Btn(items[i], hud, use[i]);
		h.bulletsText = Txt("BulletsText", h.collectiblesHud[1]);
		Btn("FlipButton", hud, h.flipCar);
		Btn("PauseButton", hud, () => ui.goToPanel(h.pausePanel));
		h.copsAreCloseHud = GO("CopsAreClose", hud, false);
		var controls = GO("Controls", hud);
		var gc = Add<GameController>(controls);
		var pads = new IsPressedButton[4];
		string[] padNames = { "SteerLeft", "SteerRight", "Brake", "Throttle" };
		for (int i = 0; i < 4; i++) pads[i] = Add<IsPressedButton>(GO(padNames[i], controls));
		// The two steering pads also serve as arrowGameObjects.
		gc.arrowGameObjects = new[] { pads[0].gameObject, pads[1].gameObject };
		gc.leftSteerButtons = new[] { pads[0] };
		gc.rightSteerButtons = new[] { pads[1] };
		gc.brakeButtons = new[] { pads[2] };
		gc.throttleButtons = new[] { pads[3] };
		Add<NewMinimap>(GO("Minimap", hud));

		var done = h.completePanel = GO("CompletePanel", hudGo, false);
		// Three active stars, Star1 to Star3.
		h.starsObjects = Children(done, "Star", 3);
		Btn("ContinueButton", done, h.clickContinueFromWin);
		Btn("MenuButton", done, h.menuClick);
		Btn("GarageButton", done, h.garageClick);
		Btn("RestartButton", done, h.restartClick);
		var pause = h.pausePanel = GO("PausePanel", hudGo, false);
		Add<PausePanel>(pause);
		// Resume closes the pause panel through backToPanel, as the Back buttons do.
		Btn("Resume", pause, () => ui.backToPanel());
		Btn("Restart", pause, h.restartClick);
		Btn("Menu", pause, h.menuClick);
		h.failPanel = GO("FailPanel", hudGo, false);
		var hc = h.hitContinuePanel = GO("HitContinuePanel", hudGo, false);
		var hcp = Add<HitContinuePanel>(hc);
		hcp.titleLabel = Txt("Title", hc);
		h.hcText = Txt("HcText", hc).gameObject;
		// Only the video button is exposed to HitContinuePanel; the diamonds and abandon buttons
		// go straight to GameHud.
		hcp.adsButton = Btn("ContinueVideo", hc, h.continueForFree);
		Btn("ContinueDiamonds", hc, h.continueForDiamonds);
		Btn("Abandon", hc, h.clickAbandonLevel);
		foreach (var name in new[] { "FailPanelCop", "FailPanelCriminal" })
		{
			var f = GO(name, hudGo, false);
			Btn("Restart", f, h.restartClick);
			Btn("Menu", f, h.menuClick);
			Btn("Garage", f, h.garageClick);
			// Both fail panels get the same three buttons, and the name decides which GameHud
			// field receives each one.
			if (name == "FailPanelCop") h.failPanelCop = f; else h.failPanelCriminal = f;
		}
		h.PlayerHitHud = GO("PlayerHitHud", hudGo, false);
		h.playerHitCheckpointHud = GO("PlayerHitCheckpointHud", hudGo, false);
		h.checkpoinTimePanel = GO("CheckpointTimePanel", hudGo, false);
		h.addTimePanel = GO("AddTimePanel", hudGo, false);
		h.addTimeText = Txt("AddTimeText", h.addTimePanel).gameObject;
		// Both tutorials start hidden and start the game when clicked.
		h.policeTutorial = Btn("PoliceTutorial", hudGo, h.startTheGame, false);
		h.criminalTutorial = Btn("CriminalTutorial", hudGo, h.startTheGame, false);
		h.rewards = new[] { GO("Rewards", hudGo, false) };
	}
}
