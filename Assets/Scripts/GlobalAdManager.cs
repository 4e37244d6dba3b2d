using UnityEngine;
using System;
using System.Collections;

// Hands each ad request to the first provider object that has that kind of ad ready.
public class GlobalAdManager : PersistentLocalSingleton<GlobalAdManager> {

	public GameObject[] adProviderObjects;

	AdProviderInterface firstReady(Func<AdProviderInterface, bool> ready) {
		foreach (GameObject o in adProviderObjects) {
			AdProviderInterface a = o.GetComponent<AdProviderInterface>();
			if (ready(a))
				return a;
		}
		return null;
	}

	public bool hasVideo() {
		return firstReady(a => a.hasVideo()) != null;
	}

	public void showVideoAds(Action onReward, string placement) {
		AdProviderInterface a = firstReady(p => p.hasVideo());
		if (a == null)
			Debug.Log("GlobalAdManager: no video ready for " + placement);
		else
			a.showVideo(placement, onReward);
	}

	// delaySeconds: seconds (game time) to wait before showing, 0 = at once, so a transition can end first.
	public void showInterstitial(int delaySeconds, string placement) {
		if (delaySeconds > 0)
			StartCoroutine(interstitialAfter(delaySeconds, placement));
		else
			interstitialNow(placement);
	}

	IEnumerator interstitialAfter(int delaySeconds, string placement) {
		yield return new WaitForSeconds(delaySeconds);
		interstitialNow(placement);
	}

	void interstitialNow(string placement) {
		AdProviderInterface a = firstReady(p => p.hasInterstitial());
		if (a == null)
			Debug.Log("GlobalAdManager: no interstitial ready for " + placement);
		else
			a.showInterstitial(null);
	}
}
