/*
 * Wraps the Vungle plugin as a video-only ad provider. Outside the editor it hooks logging
 * handlers to the plugin's events and initializes the plugin with the Google Play and iTunes ids
 * from local data. hasVideo asks the plugin directly, and showVideo plays an ad and grants the
 * reward through a one-shot viewed-event handler.
 */
using UnityEngine;
using System;

public class VungleCustomManager : PersistentLocalSingleton<VungleCustomManager>, AdProviderInterface {
	protected override void CustomStart(){
		// Base start-up runs first, even in the editor, before the early return.
		base.CustomStart();
		if(Application.isEditor)
			return;
		
		print("VungleManager Init! " + LocalDataManager.Instance.localData.vungleAds.googlePlay + " " + LocalDataManager.Instance.localData.vungleAds.iTunes);
		Vungle.onAdStartedEvent += onAdStartedEvent;
		Vungle.onAdEndedEvent += onAdEndedEvent;
		Vungle.onAdViewedEvent += onAdViewedEvent;
		Vungle.onCachedAdAvailableEvent += onCachedAdAvailableEvent;

		Vungle.init(
		LocalDataManager.Instance.localData.vungleAds.googlePlay, 
		LocalDataManager.Instance.localData.vungleAds.iTunes);
	}

	private void onAdStartedEvent() {
		Debug.Log("onAdStartedEvent");
	}

	private void onAdEndedEvent() {
		Debug.Log("onAdEndedEvent");
	}
	
	private void onAdViewedEvent(double watched, double length) {
		Debug.Log("onAdViewedEvent. watched: " + watched + ", length: " + length);
	}
	
	private void onCachedAdAvailableEvent() {
		Debug.Log("onCachedAdAvailableEvent");
	}

	public bool hasBanner(){
		return false;
	}
	
	public void showBanner(string bannerAlignment, Action onClickAction){
		
	}

	public void hideBanner(){
		
	}

	public bool hasInterstitial(){
		return false;
	}
	
	public void showInterstitial(Action onClickAction){
	}
	
	public bool hasVideo(){
		return Vungle.isAdvertAvailable();
	}
	
	public void showVideo(string placement, Action onRewardAction){
		Action<double, double> onReward = null;

		// Runs when the ad reports how long it was watched; the reward is granted only for a video
		// watched to the end.
		onReward = delegate(double watched, double length) {
			Vungle.onAdViewedEvent -= onReward;
			// The reward needs the watched time to reach the length: 30 of 30 seconds grants it
			// and 12 of 30 does not, though the handler is removed either way.
			if(watched >= length && onRewardAction != null)
				onRewardAction();
		};
		
		Vungle.onAdViewedEvent += onReward;

		Vungle.playAd(true, SystemInfo.deviceUniqueIdentifier, 6);
	}
}
