/*
 * Checks the ad providers, the exception-reporting, car-switching and camera scenes, the parking
 * helper maths, and the rate prompt. Tests count exact log lines with `Count` to prove how often
 * an ad, a report or a prompt happened. `Win` runs some steps and then rams the opponent to end
 * the level. `VideoFallsBackToNextReadyProviderAndNoneGivesNoReward` swaps the ad manager's
 * provider array during the test to choose which provider is first.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class SceneTests : GameTest
{
	/// <summary>
	/// These are exact log lines, counted to tell video plays apart from interstitial plays.
	/// </summary>
	const string AdColonyVideo = "AdColony: playing V4VC video", AdColonyInterstitial = "AdColony: playing video in zone adcolony-zone-interstitial";

	/// <summary>
	/// `Regex.Escape` makes the match literal, so brackets as in `CrashReport[1]` aren't read as
	/// regex syntax.
	/// </summary>
	int Count(string s) { return Regex.Matches(Log, Regex.Escape(s)).Count; }
	bool Locked(int button) { return Find("Level" + button).transform.Find("Locked").gameObject.activeSelf; }

	void Win(params string[] start)
	{
		Do(start);
		RamToWin();
	}

	[Fact]
	// AdColony first is MenuTests.LevelSelectLocksAndVideoUnlocks; here the fallbacks, as the inspector could set them.
	public void VideoFallsBackToNextReadyProviderAndNoneGivesNoReward()
	{
		Boot();
		var ads = Get<GlobalAdManager>("GlobalAdManager");
		var all = ads.adProviderObjects;
		// Dropping the first provider makes the second one first for rewarded video.
		ads.adProviderObjects = all.Skip(1).ToArray();
		Do("tap PlayButton", "wait 1", "tap Level2");
		Assert.DoesNotContain("AdColony: playing", Log);
		Assert.Contains("Vungle: playing incentivized ad", Log);
		Assert.False(Locked(2));
		// A Vungle ad closed before its end gives no reward.
		Vungle.secondsWatched = 10;
		Do("tap Level3", "wait 1");
		Vungle.secondsWatched = 30;
		Assert.Equal(2, Count("Vungle: playing"));
		Assert.True(Locked(3));
		// `Skip(2)` leaves only providers with no video ready, as the ad test table shows, so
		// nothing plays and the count stays 2.
		ads.adProviderObjects = all.Skip(2).ToArray();
		Do("tap Level3", "wait 1");
		Assert.Equal(2, Count("Vungle: playing"));
		Assert.True(Locked(3));
	}

	[Fact]
	public void AdTestTableListsProvidersWithReadinessAndItsButtonsPlayAds()
	{
		Boot("AdTestScript");
		string[] names = { "AdColony", "Vungle", "Chartboost", "AdMob", "AddAppter", "UnityAds" };
		// In the table only the first provider has an interstitial ready, and only the first two
		// have a video ready.
		for (int i = 0; i < 6; i++)
		{
			Assert.StartsWith(names[i], TextOf("Title#" + (i + 1)));
			Assert.Equal(i == 0 ? "TRUE" : "FALSE", TextOf("InterstitialText#" + (i + 1)));
			Assert.Equal(i < 2 ? "TRUE" : "FALSE", TextOf("VideoText#" + (i + 1)));
		}
		Do("tap ShowVideo#2");
		Assert.Contains("Vungle: playing", Log);
		Assert.DoesNotContain("AdColony: playing", Log);
		// Button names without a suffix address the first row.
		Do("tap ShowVideo", "tap ShowInterstitial", "tap ShowInterstitial#2", "tap ShowVideo#3");
		Assert.Equal(1, Count(AdColonyVideo));
		Assert.Equal(1, Count(AdColonyInterstitial));
		Assert.Equal(1, Count("Vungle: playing"));
	}

	[Fact]
	public void InterstitialOneSecondAfterContinueAndOnMenuFromAWin()
	{
		Boot();
		PlayLevel(1);
		Win();
		// The interstitial must not have played at 0.8 s and must have played once by 1.1 s.
		Do("tap ContinueButton", "wait 0.8");
		Assert.Equal(0, Count(AdColonyInterstitial));
		Do("wait 0.3");
		Assert.Equal(1, Count(AdColonyInterstitial));
		Win("wait 1", "tap StartIndications", "wait 4");
		Do("tap MenuButton", "wait 1");
		Assert.Equal(2, Count(AdColonyInterstitial));
		Assert.NotNull(Find("PlayButton"));
	}

	[Fact]
	public void CrashButtonExceptionIsReportedAndTheLoopGoesOn()
	{
		Boot("ThrowMeAnException");
		Do("tap CrashButton", "wait 1", "tap CrashButton");
		// Both taps log the report, so the first exception didn't stop the loop.
		Assert.Equal(2, Count("CrashReport[1]: Exception: Button press exception"));
	}

	[Fact]
	public void NextCarCyclesTheCarsAndGoesToTheCity()
	{
		Boot("NextCar");
		Assert.NotNull(Find("Car1"));
		Do("tap ChangeCar");
		Assert.Null(Find("Car1"));
		Assert.NotNull(Find("Car2"));
		// Two more taps go Car2, Car3, Car1, so the cycle holds three cars.
		Do("tap ChangeCar", "tap ChangeCar");
		Assert.NotNull(Find("Car1"));
		Assert.Null(Find("Car3"));
		Do("tap Go to City", "wait 1");
		Assert.NotNull(Find("MafiaCity"));
		Assert.Null(Find("NextCar"));
	}

	[Fact]
	public void UtilParkingFormatsTimeAndWrapsAngles()
	{
		// 75.5 s is 1 minute and 15.5 seconds, shown as minutes:seconds:hundredths.
		Assert.Equal("01:15:50", UtilParking.FormatSeconds(75.5f));
		Assert.Equal("00:00:00", UtilParking.FormatSeconds(0));
		// Angles wrap into the range around zero: 270 - 360 = -90.
		Assert.Equal(-90, UtilParking.NormalizeAngleDeg(270), 3);
		Assert.Equal(90, UtilParking.NormalizeAngleDeg(-270), 3);
		// The result is the first angle minus the second, wrapped: 10 - 350 = -340, + 360 = 20.
		Assert.Equal(20, UtilParking.ShortAngleDifDeg(10, 350), 3);
		Assert.Equal(-20, UtilParking.ShortAngleDifDeg(350, 10), 3);
	}

	[Fact]
	public void GarageCameraTurnsAndStaysWithinItsHeightLimits()
	{
		Boot();
		Transform pivot = Find("CameraPivot").transform, cam = Find("GarageCamera").transform;
		float y0 = pivot.eulerAngles.y;
		Do("call CameraPivot RotateCamera move 10 1");
		// `eulerAngles` wrap at 360, so adding 360 and taking the remainder gives the turn made.
		Assert.Equal(10, (pivot.eulerAngles.y - y0 + 360) % 360, 3);
		Assert.Equal(2, cam.localPosition.y, 3);
		Do("call CameraPivot RotateCamera move 5 -10");
		Assert.Equal(15, (pivot.eulerAngles.y - y0 + 360) % 360, 3);
		Assert.Equal(6, cam.localPosition.y, 3);
		Do("call CameraPivot RotateCamera move 0 20");
		// A large vertical move is clamped at the lower height limit of 1.
		Assert.Equal(1, cam.localPosition.y, 3);
	}

	[Fact]
	public void RatePromptOpensOnceAfterPromptAfterTransitions()
	{
		const string prompt = "MobileManager: rate prompt";
		Boot();
		// Sets `promptAfter` to 3 so that the prompt comes after three transitions.
		Do("set MobileManager MobileManager promptAfter 3", "tap PlayButton", "wait 1", "tap Level1", "wait 1");
		Assert.Equal(0, Count(prompt));
		Do("tap PauseButton", "wait 1", "tap Menu", "wait 1");
		Assert.Equal(1, Count(prompt));
		Assert.Contains("OpenURL: https://example.com/rate", Log);
		Boot();
		Do("set MobileManager MobileManager promptAfter 3", "tap PlayButton", "wait 1", "tap Level1", "wait 1");
		// After a new boot and the same transitions, the count must still be 1.
		Assert.Equal(1, Count(prompt));
	}
}
