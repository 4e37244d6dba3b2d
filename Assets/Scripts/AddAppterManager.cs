/*
 * Ad provider with an empty start-up and no available formats: the has methods return false and
 * the show and hide methods do nothing.
 */
using UnityEngine;
using System;

public class AddAppterManager : PersistentLocalSingleton<AddAppterManager>, AdProviderInterface {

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
	
	public void showVideo(string placement, Action onFinished){

	}  
}
