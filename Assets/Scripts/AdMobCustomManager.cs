/*
 * Ad provider with no working formats: every availability check returns false and the show and
 * hide methods do nothing, so callers polling it never show an ad.
 */
using UnityEngine;
using System;

public class AdMobCustomManager : PersistentLocalSingleton<AdMobCustomManager>, AdProviderInterface
{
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
		return false;
	}
	
	public void showVideo(string placement, Action onRewardAction){
	
	}


}
