/*
 * Wraps the AdColony plugin as one ad provider. Outside the editor it reads the interstitial zone,
 * video zone and app id from local data, configures the plugin, and logs availability and reward
 * events. Interstitial and rewarded-video checks and plays go to those two zones, and no banner is
 * offered.
 */
using UnityEngine;
using System;

public class AdColonyCustomManager : PersistentLocalSingleton<AdColonyCustomManager>, AdProviderInterface
{
	private string interstitialZone;
	private string videoZone;

	/// <summary>
	/// Returning here in the editor leaves both zone fields null, but every has and show method
	/// checks isEditor first, so the plugin is never called there.
	/// </summary>
	protected override void CustomStart(){
		if(Application.isEditor)
			return;
		
		interstitialZone = LocalDataManager.Instance.localData.adColonyInterstitial.getPlatformValue;
		videoZone = LocalDataManager.Instance.localData.adColonyVideo.getPlatformValue;
		
		AdColony.Configure(LocalDataManager.Instance.bundleVersion, LocalDataManager.Instance.localData.adColonyId.getPlatformValue, interstitialZone, videoZone);
		AdColony.OnAdAvailabilityChange += OnAdAvailabilityChange; 
		AdColony.OnV4VCResult += OnRewardAd;
	}
	
	public void OnAdAvailabilityChange(bool available, string zoneIdChanged){
		print("AdColonyCustomManager: OnAdAvailabilityChange " + available + " / " + zoneIdChanged);
	}
	
	public void OnRewardAd(bool success, string currencyName, int currencyAwarded)
	{
		print("AdColonyCustomManager: OnRewardAd " + success + " / " + currencyName + " / "  + currencyAwarded);
	}
	
	public bool hasBanner(){
		return false;
	}
	
	public void showBanner(string bannerAlignment, Action onClickAction){
		
	}

	public void hideBanner(){
		
	}

	public bool hasInterstitial(){
		return !Application.isEditor && AdColony.IsVideoAvailable(interstitialZone);
	}
	
	public void showInterstitial(Action onClickAction){
		if(Application.isEditor)
			return;
		
		AdColony.ShowVideoAd(interstitialZone);
	}
	
	public bool hasVideo(){
		return !Application.isEditor && AdColony.IsV4VCAvailable(videoZone);
	}
	
	public void showVideo(string placement, Action onRewardAction){
		if(Application.isEditor)
			return;

		// Declared as null first so that the anonymous method can refer to itself and unsubscribe
		// on its first call. This makes it a one-shot handler for each showVideo, while OnRewardAd
		// stays subscribed and logs every result.
		AdColony.V4VCResultDelegate onReward = null;
		
		onReward = delegate(bool success, string currencyName, int currencyAwarded) {
			AdColony.OnV4VCResult -= onReward;
			if(success && onRewardAction != null)
				onRewardAction();
		};
		
		AdColony.OnV4VCResult += onReward;

		AdColony.ShowV4VC(false, videoZone);
	}
	
}
