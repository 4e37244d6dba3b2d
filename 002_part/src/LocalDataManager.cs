using UnityEngine;
using System;

// Reads the data shipped with the game (Resources/localData.json): ad ids, cross-promotion, prices.
public class LocalDataManager : CustomUnitySingletonPersistent<LocalDataManager> {

	public LocalData localData;

	public bool isDataLoaded {
		get { return localData != null; }
	}

	public string bundleVersion {
		get { return Application.version; }
	}

	protected override void CustomAwake() {
		localData = JsonUtility.FromJson<LocalData>(Resources.Load<TextAsset>("localData").text);
	}
}

// A value that differs per store.
[Serializable]
public class PlatformValue {
	public string googlePlay, iTunes;
	public string getPlatformValue => Application.platform == RuntimePlatform.IPhonePlayer ? iTunes : googlePlay;
}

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
