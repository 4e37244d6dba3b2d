using UnityEngine;

// Asks once for a store rating, on the promptAfter-th finished screen transition.
public class MobileManager : PersistentLocalSingleton<MobileManager> {

	public int promptAfter = 10;
	public string rateUrl = "https://example.com/rate";

	public void rateThisApp() {
		if (PlayerPrefs.GetInt("ratePrompted", 0) == 1)
			return;
		int count = PlayerPrefs.GetInt("rateCount", 0) + 1;
		PlayerPrefs.SetInt("rateCount", count);
		if (count >= promptAfter) {
			PlayerPrefs.SetInt("ratePrompted", 1);
			Debug.Log("MobileManager: rate prompt, opening " + rateUrl);
			Application.OpenURL(rateUrl);
		}
	}
}
