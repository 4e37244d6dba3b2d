/*
 * Ad provider that reports no banner, interstitial or video, and whose show methods do nothing. It
 * overrides Start rather than CustomStart and returns early in the editor, with no further set-up
 * either way.
 */
using UnityEngine;
using System;
public class ChartboostCustomManager : PersistentLocalSingleton<ChartboostCustomManager>, AdProviderInterface {

	protected override void Start(){
		if(UnityEngine.Application.isEditor)
			return;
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

	public bool onBackPressed(){
		return false;
	}

	public void showVideo(string placement, Action onRewardAction){

	}


	// Update is called once per frame
	void Update () {

	}
}
