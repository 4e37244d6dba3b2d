using UnityEngine;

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
