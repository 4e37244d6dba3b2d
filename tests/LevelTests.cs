/*
 * Exercises level play end to end by driving the booted game with host commands such as tap, wait,
 * collide, trigger, set and call, then asserting HUD texts, which objects can be found, and the
 * saved diamonds, stars and unlocks. The private helpers chain those commands into routes through
 * the garage, level select, start countdown and tutorial, or into repeated contacts and checkpoint
 * hits. Each test boots its own scene from an empty save, so every assertion on Save starts from
 * no diamonds. A car reached by three RightButton taps plays the criminal side, whose level object
 * is Level6 and whose progress sits at index 6 of starsLevels.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
	float Speed() { return Get<IRDSCarControllInput>("Player").GetCarSpeed(); }
	bool On(string name) { return Find(name) != null; }
	// The Timer text (mm:ss:hundredths) in seconds.
	float Secs() { var t = TextOf("Timer").Split(':').Select(int.Parse).ToArray(); return t[0] * 60 + t[1] + t[2] / 100f; }
	/// <summary>
	/// Unlike PlayLevel, this stops right after the tutorial tap without waiting out the countdown,
	/// so a test can still see READY and STEADY.
	/// </summary>
	void ToLevel(int car, string tutorial)
	{
		for (int i = 0; i < car; i++) Do("tap RightButton");
		Do("tap PlayButton", "wait 1", "tap Level1", "wait 1", "tap StartIndications", "wait 1", "tap " + tutorial);
	}
	/// <summary>
	/// The 3-second wait lets the countdown reach GO before the test acts.
	/// </summary>
	void Criminal() { ToLevel(3, "CriminalTutorial"); Do("wait 3"); }
	// Cop contacts, a frame apart, as the physics engine reports them.
	void Contacts(int n) { for (int i = 0; i < n; i++) Do("collide Cop1 Player"); }
	float Health() { return Get<Slider>("PlayerHealth").value; }
	/// <summary>
	/// All three checkpoints in order; the third one wins a criminal level.
	/// </summary>
	void Checkpoints() { Do("trigger Player Checkpoint1", "trigger Player Checkpoint2", "trigger Player Checkpoint3", "wait 1"); }
	/// <summary>
	/// Replays the same level from the end panel and waits out the countdown again.
	/// </summary>
	void Restart(string tutorial) { Do("tap RestartButton", "wait 1", "tap StartIndications", "wait 1", "tap " + tutorial, "wait 3"); }

	[Fact]
	public void CopLevelCountsDownThenRamsCriminalsToAWin()
	{
		Boot();
		ToLevel(0, "PoliceTutorial");
		// The countdown shows READY, STEADY after 1.5 s, then GO after about 2.7 s, and the Timer
		// stays empty until GO.
		Assert.Equal("READY", TextOf("StartCounter"));
		Do("wait 1.5");
		Assert.Equal("STEADY", TextOf("StartCounter"));
		Assert.Equal("", TextOf("Timer"));
		Do("wait 1.2");
		Assert.Equal("GO!", TextOf("StartCounter"));
		// The cop level's clock starts at 3:00.
		Assert.InRange(Secs(), 179, 180);
		// Each ram lowers the criminal's HealthSlider by one, from 3 to 2 and then to 1; the third
		// ram wrecks the car.
		Do("collide Player Criminal1", "wait 1");
		Assert.Equal(2, Get<Slider>("HealthSlider").value);
		Do("press Throttle", "wait 1");
		Assert.True(Speed() > 15);
		Do("collide Player Criminal1", "wait 1");
		Assert.Equal(1, Get<Slider>("HealthSlider").value);
		float left = Secs();
		Do("collide Player Criminal1");
		// The wreck adds 30 s at once and spawns tire and explosion clones.
		Assert.Equal("+30 seconds", TextOf("AddTimeText"));
		Do("wait 0.05");
		Assert.InRange(Secs() - left, 29, 30);
		Assert.NotNull(Find("Tire(Clone)#4"));
		Assert.NotNull(Find("Explosion(Clone)"));
		Do("wait 3");
		// Three stars pay 5000 diamonds, store 3 for level 0 and unlock level 1.
		Assert.True(On("Star1") && On("Star2") && On("Star3"));
		Assert.Equal(5000, Save.diamonds);
		Assert.Equal(3, Save.starsLevels[0]);
		Assert.True(Save.unlockLevels[1]);
	}

	[Theory]
	[InlineData("ContinueButton")]
	[InlineData("RestartButton")]
	[InlineData("MenuButton")]
	[InlineData("GarageButton")]
	public void WinPanelButtonsLeadOn(string button)
	{
		Boot();
		PlayLevel(1);
		RamToWin();
		Do("tap " + button, "wait 2");
		Assert.False(On("CompletePanel"));
		// Continue and Restart put the player back at a level's StartIndications; Menu and Garage
		// return to the GarageMenu.
		bool inLevel = button == "ContinueButton" || button == "RestartButton";
		Assert.Equal(inLevel, On("StartIndications"));
		Assert.Equal(!inLevel, On("GarageMenu"));
		// Names of the level objects that are active now; Continue moves on to Level1, Restart
		// reloads Level0 with its criminal, and Garage leaves none active.
		var level = LevelContainer.Instance.levels.Where(l => l != null && l.gameObject.activeSelf).Select(l => l.name);
		if (button == "ContinueButton") Assert.Equal(new[] { "Level1" }, level);
		if (button == "RestartButton") Assert.True(On("Criminal1") && level.Single() == "Level0");
		if (button == "GarageButton") Assert.Empty(level);
	}

	[Fact]
	public void CriminalLevelReleasesCopsAndIsWonAtTheLastCheckpoint()
	{
		Boot();
		Criminal();
		var cop = Get<RigidbodyPauseCop>("Cop1");
		Do("press Throttle", "wait 2");
		// After 2 s of throttle the CopsAreClose warning shows while the cop is still held at z =
		// 30.
		Assert.True(On("CopsAreClose"));
		Assert.True(cop.copPause);
		Assert.Equal(30, cop.transform.position.z);
		// After the release the paused cop moves past z = 30.
		Do("wait 0.6", "release Throttle", "wait 1");
		Assert.False(cop.copPause);
		Assert.True(cop.transform.position.z > 30);
		// Paused and released again, a cop gets its speed back once, not on every physics step.
		var body = Get<Rigidbody>("Cop1");
		body.velocity = new Vector3(0, 0, 5);
		Do("set Cop1 RigidbodyPauseCop copPause true", "set Cop1 RigidbodyPauseCop copPause false", "wait 1");
		Assert.Equal(5, body.velocity.z);

		// Respawns start at 2 and stop at 0: one tap leaves x1 and two more taps leave x0.
		Do("tap FlipButton");
		Assert.Equal("x1", TextOf("RespawnsLeft"));
		Do("tap FlipButton", "tap FlipButton");
		Assert.Equal("x0", TextOf("RespawnsLeft"));

		float left = Secs();
		// A checkpoint adds about 25 s, hides itself, shows the next one and flashes its HUD.
		Do("trigger Player Checkpoint1");
		Assert.InRange(Secs() - left, 24, 25);
		Assert.False(On("Checkpoint1"));
		Assert.True(On("Checkpoint2"));
		Assert.True(On("PlayerHitCheckpointHud"));
		Do("trigger Player Checkpoint2");
		// Only the last checkpoint completes the level.
		Assert.False(On("CompletePanel"));
		Do("trigger Player Checkpoint3", "wait 1");
		Assert.True(On("CompletePanel") && On("Star3"));
		Assert.Equal(5000, Save.diamonds);
		Assert.Equal(3, Save.starsLevels[6]);
		Assert.True(Save.unlockLevels[7]);
	}

	[Fact]
	public void ContinuePanelNamesItsReasonAndContinuesByVideoOrForMoreThan1000Diamonds()
	{
		Boot();
		Criminal();
		float left = Secs();
		// Ten contacts empty the health: the HUD hides and the continue panel names the crash.
		Contacts(10);
		Do("wait 1");
		Assert.False(On("Hud"));
		Assert.Equal("CRASHED", TextOf("Title"));
		Assert.Equal("Get 4 life points and 60 seconds", TextOf("HcText"));
		// A watched ad restores 4 health and about 60 s on the clock.
		Do("tap ContinueVideo", "wait 1");
		Assert.Contains("AdColony: playing V4VC video", Log);
		Assert.Equal(4, Health());
		Assert.InRange(Secs() - left, 58, 60);

		Save.diamonds = 1000;
		// Forcing the clock to 0.5 s and waiting 1 s runs it out, so the same panel reads Time
		// over.
		Do("set Level6 LevelClass timeCounter 0.5", "wait 1");
		Assert.Equal("Time over", TextOf("Title"));
		// With exactly 1000 diamonds the paid continue opens the Store and charges nothing; 1001
		// pays 1000, leaves 1 and resets the clock to about 60 s.
		Do("tap ContinueDiamonds", "wait 1");
		Assert.True(On("Store"));
		Assert.Equal(1000, Save.diamonds);
		Do("tap Back", "wait 1");
		Save.diamonds = 1001;
		Do("tap ContinueDiamonds", "wait 1");
		Assert.Equal(1, Save.diamonds);
		Assert.InRange(Secs(), 58, 60);

		// Each continue gave 4 health: 8 contacts crash again.
		Contacts(8);
		Do("wait 1");
		Assert.Equal("CRASHED", TextOf("Title"));
		// Abandoning shows the criminal fail panel and costs no diamonds.
		Do("tap Abandon", "wait 1");
		Assert.True(On("FailPanelCriminal"));
		Assert.False(On("Hud"));
		Assert.Equal(1, Save.diamonds);
	}

	[Fact]
	public void PowerUpsArePickedUpOnceAndUsedFromTheHud()
	{
		Boot();
		PlayLevel(1);
		var items = new[] { "Bullets", "Nos", "Shield", "Trap" };
		// A collectible grants exactly one of the four items and disappears; a second one while an
		// item is held stays and leaves the item unchanged.
		Do("trigger Player Collectible1");
		var held = Assert.Single(items, On);
		Assert.False(On("Collectible1"));
		Do("trigger Player Collectible2");
		Assert.True(On("Collectible2"));
		Assert.Equal(new[] { held }, items.Where(On));

		// Firing leaves 2 bullets, and the clone travels over 10 units along z in 0.2 s.
		Do("call GameHud GameHud PowerUpItem 1", "tap Bullets");
		Assert.Equal("2", TextOf("BulletsText"));
		var bullet = Find("Bullet(Clone)").transform;
		float z = bullet.position.z;
		Do("wait 0.2");
		Assert.True(bullet.position.z > z + 10);

		// Nitro lifts speed above 120, drains nitroFuel to between 13 and 14.5, and empties the
		// slot.
		Do("call GameHud GameHud PowerUpItem 2", "press Throttle", "wait 4", "tap Nos", "wait 1");
		Assert.True(Speed() > 120);
		Assert.InRange(Get<IRDSDrivetrain>("Player").nitroFuel, 13, 14.5f);
		Assert.True(On("EmptySlot"));

		var shield = Find("Player").transform.Find("Shield").gameObject;
		// The shield stays up at 4.8 s and is gone by 5.2 s.
		Do("call GameHud GameHud PowerUpItem 3", "tap Shield", "wait 4.8");
		Assert.True(shield.activeSelf);
		Do("wait 0.4");
		Assert.False(shield.activeSelf);

		Do("call GameHud GameHud PowerUpItem 4", "tap Trap");
		Assert.NotNull(Find("Trap(Clone)"));
		Assert.True(On("EmptySlot"));

		// The criminal's collectible shields it from a bullet and a ram until shieldTime has passed; two bullets then win.
		Do("trigger Criminal1 Collectible2", "call GameHud GameHud PowerUpItem 1", "tap Bullets", "collide Bullet(Clone) Criminal1", "wait 1",
			"collide Player Criminal1", "wait 1");
		Assert.False(On("Collectible2"));
		Assert.Equal(2, Get<Slider>("HealthSlider").value);
		// Once the shield time has passed, each bullet hit costs one point, and the second one
		// wins.
		Do("wait 3", "tap Bullets", "collide Bullet(Clone) Criminal1", "wait 1");
		Assert.Equal(1, Get<Slider>("HealthSlider").value);
		Do("tap Bullets", "collide Bullet(Clone) Criminal1", "wait 1");
		Assert.True(On("CompletePanel"));
	}

	[Fact]
	public void EnemiesToChaseShowsTheClosestCriminalWinsWhenNoneIsLeftAndLosesWhenTimeRunsOut()
	{
		Boot();
		ToLevel(0, "PoliceTutorial");
		// The added component gets its text and slider fields wired by name before it runs.
		Do("add Level0 EnemiesToChase", "set Level0 EnemiesToChase distanceLeft DistanceLeft", "set Level0 EnemiesToChase timer Timer",
			"set Level0 EnemiesToChase healthSlider HealthSlider", "set Level0 EnemiesToChase enemiesLeft EnemiesLeft", "wait 0.3");
		float d = Vector3.Distance(Find("Player").transform.position, Find("Criminal1").transform.position);
		// The distance is rounded to whole units by the "0" format.
		Assert.Equal("CLOSEST CRIMINAL DISTANCE: " + d.ToString("0"), TextOf("DistanceLeft"));
		Assert.Equal("1/3", TextOf("EnemiesLeft"));
		Do("wait 3");
		Assert.False(On("CompletePanel"));
		// Setting the criminal's health to 0 wins without logging I Won!.
		Do("set Criminal1 CarHealth criminalCarHealth 0", "wait 1");
		Assert.True(On("CompletePanel"));
		Assert.DoesNotContain("I Won!", Log);
		// It calls winGame every frame; the reward is paid once.
		Assert.Equal(5000, Save.diamonds);
		Restart("PoliceTutorial");
		// Letting timeLeft run out shows the cop fail panel.
		Do("set Level0 EnemiesToChase timeLeft 0.1", "wait 0.5");
		Assert.True(On("FailPanelCop"));
	}

	[Fact]
	public void CriminalsRunningWinsWhenItsEscapeTimerRunsOut()
	{
		Boot();
		ToLevel(3, "CriminalTutorial");
		// Turning the component off and on makes it start again with startTime 2, shown as
		// 00:02:00; the level completes between 3 and 5 s later.
		Do("add Level6 CriminalsRunning", "set Level6 CriminalsRunning playerMaxHealth 10", "set Level6 CriminalsRunning startTime 2",
			"set Level6 CriminalsRunning enabled false", "set Level6 CriminalsRunning enabled true");
		Assert.Equal("00:02:00", TextOf("Timer"));
		Do("wait 3");
		Assert.False(On("CompletePanel"));
		Do("wait 2");
		Assert.True(On("CompletePanel"));
		Assert.Equal(5000, Save.diamonds);
	}

	[Fact]
	public void CopStarsAndRewardFollowTheTimeLeftAndTheBestIsKept()
	{
		Boot();
		PlayLevel(1);
		// The wreck adds 30 s: 80 ends near 108 (2 stars), 20 near 48 (1 star).
		Do("set Level0 LevelClass timeCounter 80");
		RamToWin();
		Do("wait 2");
		// Two stars pay 3000 diamonds; the later one-star run adds 2000, making 5000, while
		// starsLevels keeps the better 2.
		Assert.Equal(3000, Save.diamonds);
		Assert.True(On("Star2"));
		Assert.False(On("Star3"));
		Restart("PoliceTutorial");
		Do("set Level0 LevelClass timeCounter 20");
		RamToWin();
		Assert.Equal(5000, Save.diamonds);
		Assert.True(On("Star1"));
		Assert.False(On("Star2"));
		Assert.Equal(2, Save.starsLevels[0]);
	}

	[Fact]
	public void CriminalStarsFollowHealthFromHalfDown()
	{
		Boot();
		Criminal();
		// Four contacts take health from 10 to 6 and show the hit HUD.
		Contacts(4);
		Assert.Equal(6, Health());
		Assert.True(On("PlayerHitHud"));
		// While the shield is up a contact costs nothing, so health is still 6 after 5.5 s.
		Do("call GameHud GameHud PowerUpItem 3", "tap Shield");
		Contacts(1);
		Do("wait 5.5");
		Assert.Equal(6, Health());
		// One more contact leaves 5, half of 10, worth two stars and 3000 diamonds; after the
		// restart, six contacts leave 4, worth one star and 2000 more.
		Contacts(1);
		Checkpoints();
		Assert.Equal(3000, Save.diamonds);
		Assert.Equal(2, Save.starsLevels[6]);
		Assert.False(On("Star3"));
		Restart("CriminalTutorial");
		Contacts(6);
		Checkpoints();
		Assert.Equal(5000, Save.diamonds);
		Assert.True(On("Star1"));
		Assert.False(On("Star2"));
	}

	[Fact]
	public void CriminalLevelMovesCopsAheadOnlyWhenTheNearestFallsBehind()
	{
		Boot();
		DataManager.Instance.unlockLevel(1, 2);
		Do("tap RightButton", "tap RightButton", "tap RightButton");
		PlayLevel(3);
		Transform cop1 = Find("Cop1").transform, cop2 = Find("Cop2").transform;
		float z2 = cop2.position.z;
		// Moving only Cop1 400 ahead leaves Cop2 where it was.
		cop1.position += new Vector3(0, 0, 400);
		Do("wait 0.1");
		Assert.Equal(z2, cop2.position.z);
		// With both moved away, they are placed 15 and 16 waypoints past the player's, 10 units
		// apart each; at waypoint 2 that gives z = 170 and 180.
		cop2.position += new Vector3(0, 0, 400);
		Do("wait 0.1");
		int w = Get<IRDSNavigateTWaypoints>("Player").currentWaypoint;
		Assert.Equal((w + 15) * 10, cop1.position.z);
		Assert.Equal((w + 16) * 10, cop2.position.z);
	}

	[Fact]
	public void LevelModeStartsWithoutItsInitialize()
	{
		Boot();
		Criminal();
		// Added without its initializer, the component throws nothing, and the PlayerHealth
		// maximum stays 0.
		Do("add Level6 LevelMode", "wait 0.1");
		Assert.DoesNotContain("Exception", Log);
		Assert.Equal(0, Get<Slider>("PlayerHealth").maxValue);
	}
}
