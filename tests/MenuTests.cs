/*
 * Checks the garage, upgrade, level-select and settings menus of the game. Each test boots the
 * host, drives it with `Do` steps such as taps, waits and direct calls, and then asserts on
 * objects on screen, on the `Save` data and on the log. `BootWith` seeds the diamond count before
 * the host starts. `Restart` boots again, so a value that is still there afterwards shows it was
 * really stored. Some tests call `DataManager` directly to check pack and level indices without
 * the UI.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// `On` is true when an object with that name is found. `Locked` and `Bar` read `activeSelf` on
	/// a child named `Locked` or `Bar` plus n, so the parent object must be on screen or they
	/// throw.
	/// </summary>
	bool On(string name) { return Find(name) != null; }
	bool Locked(string button) { return Find(button).transform.Find("Locked").gameObject.activeSelf; }
	bool Bar(string stat, int n) { return Find(stat).transform.Find("Bar" + n).gameObject.activeSelf; }

	// A save holding these diamonds, as the game would have written it, then the host starts on it.
	void BootWith(int diamonds)
	{
		Application.persistentDataPath = saveDir;
		// Only `diamonds` is set; every other field of `PersistentObjectData` keeps its default.
		// The JSON goes under the `persistentObject` key.
		PlayerPrefs.SetString("persistentObject", JsonUtility.ToJson(new PersistentObjectData { diamonds = diamonds }));
		Boot();
	}

	// A new host process: the prefs are read back from the save folder, not kept in memory.
	void Restart()
	{
		Application.persistentDataPath = saveDir + "-elsewhere";
		PlayerPrefs.HasKey("");
		Boot();
	}

	[Fact]
	public void PreloaderShowsLogoThenTitleScreen()
	{
		Boot("Preloader");
		Assert.True(On("Logo"));
		Assert.False(On("Titlescreen"));
		Do("wait 1");
		Assert.False(On("Logo"));
		Assert.True(On("GarageMenu") && On("GarageCar0") && On("PlayButton"));
	}

	[Fact]
	public void BoughtCarIsKeptAfterRestartAndTooFewDiamondsOpensStore()
	{
		BootWith(10000);
		// From car 0, three right taps reach car 3 and one left tap goes back to car 2. Car 2
		// isn't owned, so Buy shows in place of Play.
		Do("tap RightButton", "tap RightButton", "tap RightButton", "tap LeftButton");
		Assert.True(On("GarageCar2") && !On("GarageCar3") && !On("GarageCar0") && !On("PlayButton"));
		Assert.Equal("Buy for 8000", TextOf("BuyLabel"));
		Do("tap BuyButton");
		// Car 2 cost 8000, so 10000 - 8000 leaves 2000.
		Assert.Equal(2000, Save.diamonds);
		Assert.True(On("PlayButton") && !On("BuyButton"));
		Restart();
		Assert.True(Save.boughtCars[2] && On("GarageCar2") && On("PlayButton"));
		Assert.Equal(2000, Save.diamonds);
		// From car 2, three right taps reach car 5. The 2000 diamonds can't pay for it, so the
		// store opens and neither the car nor the balance changes.
		Do("tap RightButton", "tap RightButton", "tap RightButton", "tap BuyButton", "wait 1");
		Assert.True(On("Store") && !On("GarageMenu"));
		Assert.False(Save.boughtCars[5]);
		Assert.Equal(2000, Save.diamonds);
	}

	[Fact]
	public void CrossPromoGrantsCars1And4()
	{
		Boot();
		// Car 1 is offered through the cross-promo button, not for diamonds, so neither Buy nor
		// Play shows.
		Do("tap RightButton");
		Assert.True(On("CrossPromoButton") && !On("BuyButton") && !On("PlayButton"));
		Do("tap CrossPromoButton", "wait 1");
		// The pattern only checks the shape of the logged OpenURL line, with a one-digit promo id.
		Assert.Matches(@"OpenURL: https://example\.com/promo/\d/android", Log);
		Assert.True(Save.boughtCars[1] && On("PlayButton") && !On("CrossPromoButton"));
		// From car 1, three right taps reach car 4, the other car granted by cross-promo.
		Do("tap RightButton", "tap RightButton", "tap RightButton");
		Assert.True(On("GarageCar4") && On("CrossPromoButton"));
		Do("tap CrossPromoButton", "wait 1");
		Assert.True(Save.boughtCars[4] && On("PlayButton"));
	}

	[Fact]
	public void ChangeColorSavesAndRepaintsCar()
	{
		// ColorButton is hidden by Garage.OnEnable, so its wired handler is called as the button would.
		Boot();
		Do("call Titlescreen Garage ChangeColor");
		Assert.Equal(1, Save.carColor[0]);
		Assert.Equal("Blue", Get<Renderer>("Upgrade0").sharedMaterial.name);
		Restart();
		Assert.Equal(1, Save.carColor[0]);
		Do("call Titlescreen Garage ChangeColor");
		Assert.Equal(0, Save.carColor[0]);
		Assert.Equal("Red", Get<Renderer>("Upgrade0").sharedMaterial.name);
	}

	[Fact]
	public void UpgradePreviewBuyAndStatBars()
	{
		BootWith(6000);
		// At the start, handling shows one bar and no second bar.
		Assert.True(Bar("Handling", 1) && !Bar("Handling", 2));
		Do("tap PlusUpgrade");
		Assert.True(On("Upgrade1") && !On("Upgrade0") && On("BuyUpgrade") && On("MinusUpgrade"));
		Assert.Equal("Upgrade for 5000", TextOf("UpgradeLabel"));
		// A second plus tap previews level 2, which shows the locked panel in place of the buy
		// button.
		Do("tap PlusUpgrade");
		Assert.True(On("LockedCarUpgradePanel") && !On("BuyUpgrade"));
		// Minus goes back to the level 1 preview before buying, so 6000 - 5000 leaves 1000.
		Do("tap MinusUpgrade", "tap BuyUpgrade");
		Assert.Equal(1000, Save.diamonds);
		Restart();
		Assert.Equal(1, Save.globalUpgradeLevel[0]);
		// At the level already bought, the minus button isn't shown.
		Assert.True(On("Upgrade1") && !On("MinusUpgrade"));
		// Upgrade level 1 gives handling and speed a second bar, but not acceleration.
		Assert.True(Bar("Handling", 2) && Bar("Speed", 2) && !Bar("Acceleration", 2));
	}

	[Fact]
	public void LevelSelectLocksAndVideoUnlocks()
	{
		Boot();
		Do("tap PlayButton", "wait 1");
		Assert.Equal("Cop levels", TextOf("TitleText"));
		// Only the first level of the pack starts open.
		Assert.True(!Locked("Level1") && Locked("Level2") && Locked("Level6"));
		// Tapping a locked level plays a rewarded video. After it, level 2 is open, level 3 stays
		// locked, and the menu stays on level select.
		Do("tap Level2", "wait 1");
		Assert.Contains("AdColony: playing", Log);
		Assert.True(!Locked("Level2") && Locked("Level3") && On("LevelSelect") && !On("GameHud"));
		Restart();
		Do("tap PlayButton", "wait 1");
		Assert.False(Locked("Level2"));
	}

	[Fact]
	public void CriminalCarPlaysCriminalLevels()
	{
		Boot();
		// Car 3 switches the level list to the criminal pack.
		Do("tap RightButton", "tap RightButton", "tap RightButton", "tap PlayButton", "wait 1");
		Assert.Equal("Criminal levels", TextOf("TitleText"));
		Assert.True(On("CriminalPack") && !On("CopPack"));
		Do("tap Level1", "wait 1", "tap StartIndications", "wait 1");
		Assert.True(On("CriminalTutorial") && !On("PoliceTutorial") && On("Checkpoint1"));
		// Level 1 of the criminal pack has the flat level number 6.
		Assert.Equal(6, DataManager.Instance.currentLevelNormal);
	}

	[Fact]
	public void DesktopBuildPlaysTheShownCarWithoutBuyingIt()
	{
		Boot();
		// The platform is set after `Boot`, so the garage taps see the desktop rules: car 2 shows
		// Play without being bought.
		Application.platform = RuntimePlatform.WindowsPlayer;
		Do("tap RightButton", "tap RightButton");
		Assert.True(On("PlayButton") && !Save.boughtCars[2]);
		PlayLevel(1);
		Assert.Equal("Car2Level0", IRDSLevelLoadVariables.Instance.selectedCar);
	}

	[Fact]
	public void WinningLevel1UnlocksLevel2()
	{
		Boot();
		PlayLevel(1);
		RamToWin();
		Assert.True(On("CompletePanel"));
		// The win panel sits on a null base; the cross-promo opened over it leaves navigation free.
		Assert.True(On("CrossPromo"));
		Do("call UserInterface UserInterface completeTransaction true", "wait 1");
		Assert.True(On("Success") && !On("CrossPromo"));
		Do("tap MenuButton", "wait 2", "tap PlayButton", "wait 1");
		Assert.True(!Locked("Level2") && Locked("Level3"));
	}

	[Fact]
	public void SoundSettingsKeptAfterRestart()
	{
		Boot();
		Do("tap SettingsButton", "wait 1", "tap MusicToggle", "tap SoundToggle");
		Restart();
		Do("tap SettingsButton", "wait 1");
		Assert.False(Get<Toggle>("MusicToggle").isOn || Get<Toggle>("SoundToggle").isOn);
		Assert.True(Get<AudioSource>("SoundManager").mute);
	}

	[Fact]
	public void ControlSettingsSetSteering()
	{
		Boot();
		// The second tap on `PositionLeft` must still leave it on, as the next assert checks.
		Do("tap SettingsButton", "wait 1", "tap PositionLeft", "tap PositionLeft", "tap ControlTilt", "set SensitivitySlider Slider value 0.25");
		Assert.True(Get<Toggle>("PositionLeft").isOn && !Get<Toggle>("PositionRight").isOn && !Get<Toggle>("ControlButtons").isOn);
		Do("tap Back", "wait 1");
		// The left steering position is stored as 0.
		Assert.Equal(0, Save.steerPosition);
		PlayLevel(1);
		// Tilt control drives with the auto-throttle.
		Assert.True(Get<IRDSCarControllInput>("Player").GetCarSpeed() > 15);
		Do("press SteerRight");
		// The steer value is compared to 0.4 at 4 decimal places.
		Assert.Equal(0.4f, Get<GameController>("Controls").steer, 4);
	}

	[Fact]
	public void ChangesWithoutASaveAreKeptWhenTheHostQuits()
	{
		BootWith(3000);
		// Three right taps select car 3, so `PlayLevel(1)` enters the criminal pack's first level,
		// the object `Level6`.
		Do("tap SettingsButton", "wait 1", "set SensitivitySlider Slider value 0.9", "tap Back", "wait 1", "tap RightButton", "tap RightButton", "tap RightButton");
		PlayLevel(1);
		// Half a second is left on the level timer, so within the wait the continue offer can be
		// tapped. The host then quits with no explicit save.
		Do("set Level6 LevelClass timeCounter 0.5", "wait 1", "tap ContinueDiamonds", "wait 1", "quit");
		Restart();
		// 3000 - 1000 paid by `ContinueDiamonds` leaves 2000.
		Assert.Equal(2000, Save.diamonds);
		Assert.Equal(0.9f, Save.steerSensitivity);
		Assert.Equal(3, Save.currentCar);
	}

	[Fact]
	public void ResetProgressClearsCarsAndLevels()
	{
		BootWith(8000);
		// Car 2 is bought for 8000, and level 2 is opened by the video flow; level 2 is index 1 in
		// `unlockLevels`.
		Do("tap RightButton", "tap RightButton", "tap BuyButton", "tap PlayButton", "wait 1", "tap Level2", "tap Back", "wait 1");
		Assert.True(Save.boughtCars[2] && Save.unlockLevels[1]);
		Do("tap SettingsButton", "wait 1", "tap ResetProgress");
		Assert.False(Save.boughtCars[2] || Save.unlockLevels[1]);
		Restart();
		Do("tap PlayButton", "wait 1");
		Assert.True(Locked("Level2"));
		// The reset also sets the current car back to 0.
		Assert.Equal(0, Save.currentCar);
	}

	[Fact]
	public void PanelsNavigateAndDropInputDuringTransition()
	{
		Boot();
		// The store tap comes during the settings transition and is dropped, so Settings is the
		// panel that opens.
		Do("tap SettingsButton", "tap StoreButton");
		Assert.Contains("dropped: input is off", Log);
		Do("wait 1");
		Assert.True(On("Settings") && !On("GarageMenu") && !On("Store"));
		Do("tap Back", "wait 1");
		Assert.True(On("GarageMenu") && !On("Settings"));
		Do("tap StoreButton", "wait 1");
		Assert.True(On("Store"));
		// A failed transaction replaces the store with the Failed panel.
		Do("call UserInterface UserInterface completeTransaction false", "wait 1");
		Assert.True(On("Failed") && !On("Success") && !On("Store"));
		Do("tap Back", "wait 1", "call UserInterface UserInterface completeTransaction true", "wait 1");
		Assert.True(On("Success") && !On("Failed"));
		Do("tap Back", "wait 1", "tap Back", "wait 1", "tap PlayButton", "wait 1", "tap Level1");
		// Right after the level tap, the transition panel covers the title screen, which is still
		// present; the HUD isn't up yet.
		Assert.True(On("TransitionPanel") && On("Titlescreen") && !On("GameHud"));
		Do("wait 1");
		Assert.True(!On("TransitionPanel") && !On("Titlescreen") && On("StartIndications"));
	}

	[Fact]
	public void LevelCompleteUnlocksOnlyWithinItsPack()
	{
		// Best stars kept: LevelTests.CopStarsAndRewardFollowTheTimeLeftAndTheBestIsKept.
		Boot();
		var dm = DataManager.Instance;
		// At the start, only level 0 of each pack is open.
		Assert.True(dm.isLevelActive(0, 0) && !dm.isLevelActive(0, 1) && dm.isLevelActive(1, 0) && !dm.isLevelActive(1, 1));
		dm.currentLevel = 5;
		// Completing level 5, the last of pack 0, must not open flat index 6, the first level of
		// pack 1.
		dm.levelComplete(2);
		Assert.False(Save.unlockLevels[6]);
		dm.currentPack = 1;
		dm.currentLevel = 0;
		dm.levelComplete(3);
		Assert.True(dm.isLevelActive(1, 1) && !dm.isLevelActive(0, 1) && !dm.isLevelActive(1, 2));
		// Pack 1, level 0 stores its stars at flat index 1 * 6 + 0 = 6.
		Assert.Equal(3, Save.starsLevels[6]);
	}

	[Fact]
	public void SingletonsSurviveSceneLoad()
	{
		BootWith(1234);
		var dm = DataManager.Instance;
		var ads = PersistentLocalSingleton<GlobalAdManager>.Instance;
		Do("load GameScene", "wait 1");
		// The same instances must be returned after the scene load.
		Assert.Same(dm, DataManager.Instance);
		Assert.Same(ads, PersistentLocalSingleton<GlobalAdManager>.Instance);
		Assert.Single(Engine.Objects, g => g.name == "GlobalAdManager");
		Assert.Single(Engine.Objects, g => g.name == "AdColonyCustomManager");
		Assert.Equal(1234, Save.diamonds);
		// The init message must be logged just once, so the load doesn't initialise the ad manager
		// a second time.
		Assert.Single(Regex.Matches(Log, "VungleManager Init!"));
		Do("tap PlayButton", "wait 1", "tap Level2", "wait 1");
		// Tapping the locked level 2 after the load must still play the video and open it.
		Assert.False(Locked("Level2"));
	}
}
