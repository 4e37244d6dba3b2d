/*
 * Turns game moments into Unity Analytics custom events. The level overloads tag each event with
 * the pack-wide level index from DataManager. Every call ends in SendEventHit, which sends an
 * empty dictionary in place of a null payload.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

// Sends the game's events to Unity Analytics.
public class AnalyticsManager : CustomUnitySingletonPersistent<AnalyticsManager> {

	public void levelEvent(string name) {
		SendEventHit(name, new Dictionary<string, object> { { "level", DataManager.Instance.currentLevelNormal } });
	}

	public void levelEvent(string name, int stars) {
		SendEventHit(name, new Dictionary<string, object> { { "level", DataManager.Instance.currentLevelNormal }, { "stars", stars } });
	}

	public void SendEventHit(string name, Dictionary<string, object> data) {
		Analytics.CustomEvent(name, data ?? new Dictionary<string, object>());
	}

	/// <summary>
	/// Sends the screen name as the event name, with the same payload handling as SendEventHit.
	/// </summary>
	public void changeScreen(string name, Dictionary<string, object> data) {
		SendEventHit(name, data);
	}
}
