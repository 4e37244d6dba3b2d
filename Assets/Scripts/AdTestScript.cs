/*
 * Test screen that lists each provider object held by GlobalAdManager in a table row. Each row has
 * buttons that play that provider's interstitial or video, and labels that show, every frame,
 * whether each format is available.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdTestScript : MonoBehaviour {

	public UIDynamicTable table;

	void Start () {
		// Rows and providers share the index i below, so elementsList must hold at least this many
		// entries.
		table.number = PersistentLocalSingleton<GlobalAdManager>.Instance.adProviderObjects.Length;

		for(int i = 0 ; i < table.number ; i++){
			// Copied on each iteration so that each button's delegate keeps its own row index
			// instead of sharing the loop variable, which ends at table.number once Start
			// finishes.
			int index = i;
			table.elementsList[i].GetComponent<AdTestElement>().title.text = PersistentLocalSingleton<GlobalAdManager>.Instance.adProviderObjects[i].name;
			table.elementsList[i].GetComponent<AdTestElement>().interstitialButton.GetComponent<BaseUIButtonScript>().onClickAction = delegate( GameObject obj ) {
					AdProviderInterface a = PersistentLocalSingleton<GlobalAdManager>.Instance.adProviderObjects[index].GetComponent<AdProviderInterface>();
					a.showInterstitial(null);
			};
			table.elementsList[i].GetComponent<AdTestElement>().videoButton.GetComponent<BaseUIButtonScript>().onClickAction = delegate( GameObject obj ) {
					AdProviderInterface a = PersistentLocalSingleton<GlobalAdManager>.Instance.adProviderObjects[index].GetComponent<AdProviderInterface>();
					// An empty placement and a null callback mean any reward is not acted on here.
					a.showVideo(string.Empty, null);
			};
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Polls hasInterstitial and hasVideo twice per row each frame, once for the text and once
		// for the color; a green TRUE means the provider reports an ad ready.
		for(int i = 0 ; i < table.number ; i++){
			table.elementsList[i].GetComponent<AdTestElement>().interstitialText.text = PersistentLocalSingleton<GlobalAdManager>.Instance.adProviderObjects[i].GetComponent<AdProviderInterface>().hasInterstitial() ? "TRUE" : "FALSE";
			table.elementsList[i].GetComponent<AdTestElement>().interstitialText.color = PersistentLocalSingleton<GlobalAdManager>.Instance.adProviderObjects[i].GetComponent<AdProviderInterface>().hasInterstitial() ? Color.green : Color.red;
			table.elementsList[i].GetComponent<AdTestElement>().videoText.text = PersistentLocalSingleton<GlobalAdManager>.Instance.adProviderObjects[i].GetComponent<AdProviderInterface>().hasVideo() ? "TRUE" : "FALSE";
			table.elementsList[i].GetComponent<AdTestElement>().videoText.color = PersistentLocalSingleton<GlobalAdManager>.Instance.adProviderObjects[i].GetComponent<AdProviderInterface>().hasVideo() ? Color.green : Color.red;
		}
	}
}
