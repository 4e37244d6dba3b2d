using UnityEngine;
using System;

// What every ad provider manager offers to GlobalAdManager.
public interface AdProviderInterface {
	bool hasBanner();
	void showBanner(string bannerAlignment, Action onClickAction);
	void hideBanner();
	bool hasInterstitial();
	void showInterstitial(Action onClickAction);
	bool hasVideo();
	void showVideo(string placement, Action onRewardAction);
}
