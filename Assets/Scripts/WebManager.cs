using UnityEngine;

// Web addresses the game opens.
public class WebManager : CustomUnitySingletonPersistent<WebManager> {

	public string moreGamesUrl {
		get { return LocalDataManager.Instance.localData.moreGamesUrl.getPlatformValue; }
	}
}
