// Stand-in for Vungle (video ad SDK): plain, for running the game here.
using System;
using UnityEngine;

public static class Vungle
{
	public static event Action onAdStartedEvent;
	public static event Action onAdEndedEvent;
	public static event Action<double, double> onAdViewedEvent;
	public static event Action onCachedAdAvailableEvent;

	// After init an ad is always ready: a new one is cached right after each play.
	static bool initialised;

	// Seconds of the 30-second ad the user watches before closing it.
	public static double secondsWatched = 30;

	public static void init(string androidAppId, string iosAppId)
	{
		initialised = true;
		onCachedAdAvailableEvent?.Invoke();
	}

	public static bool isAdvertAvailable() { return initialised; }

	public static void playAd(bool incentivized, string user, int orientation)
	{
		if (!initialised) {
			Debug.Log("Vungle: no ad ready");
			return;
		}
		Debug.Log(incentivized ? "Vungle: playing incentivized ad" : "Vungle: playing ad");
		onAdStartedEvent?.Invoke();
		onAdViewedEvent?.Invoke(secondsWatched, 30);
		onAdEndedEvent?.Invoke();
		onCachedAdAvailableEvent?.Invoke();
	}
}
