using UnityEngine;
using UnityEngine.UI;

// One row of the ad test screen.
public class AdTestElement : MonoBehaviour {

	public Text title, interstitialText, videoText;
	public GameObject interstitialButton, videoButton;
}
