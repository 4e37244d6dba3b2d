/*
 * Ad provider whose start-up does nothing, whose has methods all return false, and whose show and
 * hide methods are empty.
 */
using UnityEngine;
using System;

public class UnityAdsManager : PersistentLocalSingleton<UnityAdsManager>, AdProviderInterface {

	protected override void CustomStart(){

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
		return false;
	}
	
	public void showVideo(string placement, Action onRewardAction){
	}

}
