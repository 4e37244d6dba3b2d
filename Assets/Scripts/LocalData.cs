/*
 * Serializable shape that JsonUtility fills from localData.json. The ad ids and the more-games
 * link are PlatformValue pairs, picked by store when read, and nested classes hold promo thumbs
 * and skin prices.
 */
using System;

// The shipped data, as in localData.json.
[Serializable]
public class LocalData {
	public PlatformValue adColonyId, adColonyInterstitial, adColonyVideo, vungleAds, moreGamesUrl;
	public CrossPromotion crossPromotion;
	public ItemsSettings localItemsSettings;

	[Serializable]
	public class CrossPromotion {
		public Thumb[] thumbs;
	}

	[Serializable]
	public class Thumb {
		public PlatformValue link;
	}

	[Serializable]
	public class ItemsSettings {
		public CarSkinPrice[] carSkinsPrices;
	}

	[Serializable]
	public class CarSkinPrice {
		public int priceDiamonds;
	}
}
