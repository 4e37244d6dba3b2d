/*
 * Start shows the more-games URL, which Update then overwrites every frame with the device
 * orientation, and showVideo calls UnityAdsManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestBaseScript : MonoBehaviour {

	public Text text;
	
	void Start () {
		text.text = WebManager.Instance.moreGamesUrl;
	}

	public void showVideo(){
		UnityAdsManager.Instance.showVideo("aaa", null);
	}
	
	// Update is called once per frame
	void Update () {
		text.text = Input.deviceOrientation.ToString();
	}
}
