// Stand-in for AdColony (video ad SDK): plain, for running the game here.
using System.Collections.Generic;
using UnityEngine;

public static class AdColony
{
	public delegate void V4VCResultDelegate(bool success, string currencyName, int currencyAwarded);
	public delegate void AdAvailabilityChangeDelegate(bool available, string zoneId);

	public static event V4VCResultDelegate OnV4VCResult;
	public static event AdAvailabilityChangeDelegate OnAdAvailabilityChange;

	// Zones given to Configure; each always has an ad ready (a new one is cached after each play).
	static List<string> zones = new List<string>();

	public static void Configure(string version, string appId, params string[] zoneIds)
	{
		zones = new List<string>(zoneIds);
	}

	public static bool IsVideoAvailable(string zoneId) { return zones.Contains(zoneId); }

	public static bool IsV4VCAvailable(string zoneId) { return zones.Contains(zoneId); }

	public static void ShowVideoAd(string zoneId)
	{
		if (Play("video", zoneId))
			OnAdAvailabilityChange?.Invoke(true, zoneId);
	}

	public static void ShowV4VC(bool popupResult, string zoneId)
	{
		if (!Play("V4VC video", zoneId))
			return;
		OnV4VCResult?.Invoke(true, "reward", 1);
		OnAdAvailabilityChange?.Invoke(true, zoneId);
	}

	static bool Play(string kind, string zoneId)
	{
		bool ready = zones.Contains(zoneId);
		Debug.Log(ready ? "AdColony: playing " + kind + " in zone " + zoneId : "AdColony: no ad ready in zone " + zoneId);
		return ready;
	}
}
